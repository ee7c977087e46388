/*
 * Runs the tutorial version of the quiz game scene as a per-frame state machine. SceaneUpdate
 * calls the handler in `scene` chosen by controller.crt_sceane, and handlers move forward by
 * changing that value: Wait, then Selecting, then Result, which loops back to Wait or goes to
 * TotalResult. The handlers share state through the controller: sceane_init_flg gates one-time
 * setup on a state's first frame, and res_wait_cnt times each state and is reset on every
 * transition. Tutorial prompts are added at set question numbers, and while
 * TutorialManager.CheckTutorial() returns false the Selecting and TotalResult handlers do nothing.
 * A single skill use, confirmed through a dialog, changes the timer or the answer buttons for the
 * current question.
 */
using UnityEngine;

public class TutorialQuizGame : MainSceneBase
{
	// メインスレッドの関数オブジェクト
	public delegate void ActiveScene();

	/// <summary>
	/// Handlers indexed by the ACTIVE_SCENE value held in controller.crt_sceane; SceaneUpdate calls
	/// exactly one of them per frame.
	/// </summary>
	public ActiveScene[] scene;				// シーン実行用関数オブジェクト

	// ゲームメインコントローラー
	public QuizGameController controller;		// クイズゲームを管理するオブジェクト

	// プレイヤー情報
	public CategorySelectInfo category_info;		// 前回選択したクイズカテゴリー情報
	public Character character;
	public UserSelectInfo user_sel_info;	// ユーザー回答情報

	// スキル
	public GameObject gObjSkillOkIcon;
	public Skill skill;					// 使用しているスキル
	public SsaObject skill_stone_anim;	// スキル石のアニメーションオブジェクト
	/// <summary>
	/// Not read or written anywhere in this class.
	/// </summary>
	public float be;

	// セレクトUI
	public CButton[] ObjTwoSelector;		// ○×クイズの○×ボタンを管理するオブジェクト
	public CButton[] ObjFourSelector;		// ４択クイズの４択ボタンを管理するオブジェクト

	// プレイヤー本体
	public GameObject player;

	public GameObject gObjCharacterName;
	public GameObject gObjPlayerName;
	public GameObject gObjTouchObject;
	public GameObject timer_bar;

	// クイズのカテゴリー
	public GameObject gObjQuizCategoryText;
	public GameObject gObjQuizSelCategoryText;
	public string[] cetegory_texts;				// クイズのカテゴリー名
	public string[] sel_cetegory_texts;

	// 所持ポイント
	public GameObject gObjPoint;				// ポイント数値

	public PointFont pt_font;
	public GameObject gObjClearPoint;				// クリアポイント数値
	public GameObject gObjQuizText;				// クイズ文章の袋

	public TextObject3D ObjQuizText;			// クイズ文章数値
	public GameObject[] gObjQuizNumber;			// クイズの残り問数

	public FourSelectQuiz four_quiz;

	public GameObject gObjFourSelectParent;
	public GameObject[] gObjFourSelectText;
	public SelectorMenu FourSelector;			// ４択クイズ管理オブジェクト

	public TwoSelectQuiz two_quiz;

	public GameObject gObjTwoSelectParent;
	public SelectorMenu TwoSelector;			// ○×クイズクイズ管理オブジェクト

	public GameObject gObjTimer;
	public GameObject gObjTimerBg;				// タイマー(試験管)の袋
	public GameObject gObjLeftTimeText;			// 残り時間数値の袋
	/// <summary>
	/// Scale captured at timer setup, so the text can be returned to normal size after the
	/// last-five-seconds pulse.
	/// </summary>
	public Vector3 left_time_text_scale;		// 残り時間数値の袋の初期スケール

	public Bar timerBar;			// タイマー(試験管)数値
	public TextObject3D ObjLeftTime;			// 残り時間数値

	public GameObject gObjTotalResultText;			// 成績発表

	public GameObject gObjResultText;			// 正解数、不正解数、リタイア報告
	public GameObject[] gObjHistoryIcon;

	public GameObject gObjDialogParent;
	public Dialog dialog;

	public SsaObject ssaSphereAnimation;			// 球の変形アニメーション
	public SsaObject ssaSkillBgEffect;

														// アニメーション
	public GameObject ssaTotalResultAnimation;
	public GameObject[] ssaResultAnimation;		// 結果発表アニメーション
	public GameObject[] ssaQuizNumAnimation;		// クイズ番号アニメーション

	/// <summary>
	/// Holds the object returned when the judgement animation is played, so ResultEnd can hide its
	/// MeshRenderer afterwards.
	/// </summary>
	public GameObject ssaResultAnimationCopy;
	public GameObject ssaTouchAnimation;
	public GameObject ssaPointUpEffect;			// ポイントアップエフェクト
	public GameObject ssaSkillEffect;				// スキルエフェクト
	public GameObject ssaSphereFlash;				// 画面フラッシュ

	protected override void SceaneAwake()
	{
		// Must run before the GameObject.Find calls below, which expect the scene's objects to
		// exist.
		SceneAssetLoad( "SCENE_QUIZ_GAME" );

		category_info = GameController.SelectInfo;

		// コントローラーの初期化
		controller = new QuizGameController( category_info );
		// Clearing the flag makes the first handler run its one-time setup on the first update.
		controller.sceane_init_flg = false;

		// クイズアクティブシーン初期化
		scene = new ActiveScene[ 6 ];
		// Entries are placed by enum value, so `scene[crt_sceane]` resolves correctly for each
		// state handled here.
		scene[ (int)ACTIVE_SCENE.WAIT ] = Wait;
		scene[ (int)ACTIVE_SCENE.SELECTING ] = Selecting;
		scene[ (int)ACTIVE_SCENE.RESULT ] = Result;
		scene[ (int)ACTIVE_SCENE.RESULT_EFFCT ] = ResultEffectScene;
		scene[ (int)ACTIVE_SCENE.TOTAL_RESULT ] = TotalResult;

		cetegory_texts = new string[ 4 ];
		sel_cetegory_texts = new string[ 2 ];

		cetegory_texts[ 0 ] = "アニメ・娯楽";
		cetegory_texts[ 1 ] = "スポーツ";
		cetegory_texts[ 2 ] = "芸能";
		cetegory_texts[ 3 ] = "学問";

		sel_cetegory_texts[ 0 ] = "○×";
		sel_cetegory_texts[ 1 ] = "4択";

		ssaTouchAnimation = GameObject.Find( "touch00_anime_1_ssa" );
		ssaSphereFlash	= GameObject.Find( "illumine00_anime_1_ssa" );

		InitSsaObject();

		user_sel_info = new UserSelectInfo();

		// The character id comes from the controller, so the controller must be built before the
		// character asset is loaded.
		uint index = controller.GetCharacterInfo().id;
		SetAndLoadCharacterAsset( "CHARACTER_ROOT", index );
		InitPlayerObject();

		InitQuizCategoryObject();
		// The skill is created here in Awake so that InitTimerObject, which runs from SceaneStart,
		// can pass it to the timer bar.
		InitSkillObject();
	}

	/// <summary>
	/// Overwrites the shared selection with fixed values (category 1, selection type 1, difficulty
	/// 1). It only takes effect if it runs before SceaneAwake reads GameController.SelectInfo.
	/// </summary>
	private void DebugSetteing()
	{
		GameController.SelectInfo = new CategorySelectInfo
		{
			quiz_category = 1
		  , quiz_sel_category = 1
		  , difficult = 1
		};
	}

	protected override void SceaneStart()
	{
		InitQuizObject();			// クイズ文章の初期化
		InitSelectorObject();		// セレクトボタンの初期化
		InitTimerObject();			// タイマーの初期化
		InitPointObject();			// ポイントボックスの初期化
		InitDialogObject();			// ダイアログの初期化

		// The character root was loaded under this name in SceaneAwake, so it is looked up here in
		// Start.
		character = GameObject.Find( "CHARACTER_ROOT" ).GetComponent( typeof( Character ) ) as Character;
		SoundManager.Instance.PlayBGM( (uint)BGM_LIST.NORMAL4 );

		TutorialManager.CreateTutorialObject();
	}

	private void InitQuizCategoryObject()
	{
		gObjQuizCategoryText    = GameObject.Find( "quiz_category" );
		gObjQuizSelCategoryText = GameObject.Find( "sel_category" );

		// quiz_category is 1-based while the name table is 0-based; for example, category 2 shows
		// cetegory_texts[1].
		int quiz_cetegory_index = category_info.quiz_category - 1;

		switch( controller.GetSelectionCategory() )
		{
		case QUIZ_SELCTEGORY.OK_NG:
			gObjQuizCategoryText.GetComponent<TextMesh>().text = cetegory_texts[ quiz_cetegory_index ];
			gObjQuizSelCategoryText.GetComponent<TextMesh>().text = "○×";
			break;
		case QUIZ_SELCTEGORY.SELECT_FOUR:
			gObjQuizCategoryText.GetComponent<TextMesh>().text = cetegory_texts[ quiz_cetegory_index ];
			gObjQuizSelCategoryText.GetComponent<TextMesh>().text = "4択";
			break;
		}
	}

	private void InitQuizObject()
	{
		int loop = 0;
		gObjQuizText = GameObject.Find( "quiz_text" );

		// クイズ文を表示するオブジェクトを初期化
		ObjQuizText = GameObject.Find( "quiz_text" ).GetComponent<TextObject3D>();
		// Starts the question text empty. SetCursolSpeed ties how fast the text scrolls to the
		// chosen difficulty.
		ObjQuizText.SetParam( 0, 0, false, 0 );
		ObjQuizText.SetCursolSpeed( QuizGameDefine.GetCursolSpeedByDifficult( (uint)GameController.sel_info.GetDifficult() ) );

		// ○×クエスチョンを取得
		two_quiz = controller.GetTwoSelectQuizByIndex( 0 );

		// ４択クエスチョンを取得
		four_quiz = controller.GetFourSelectQuizByIndex( 0 );

		// ファイルから読み込みへ
		ResourcesCommon.RootDir = "NotAssetBundle/";
		
		// クイズ達成率アイコン初期化
		gObjHistoryIcon = new GameObject[ QuizGameDefine.QUIZ_NUM_MAX ];
		// Every progress icon starts with the same "not yet answered" sprite. UpdateHistoryIcon
		// later replaces the sprite for each answered question.
		for( loop = 0; loop < gObjHistoryIcon.Length; ++loop )
		{
			gObjHistoryIcon[ loop ]                         = (GameObject)GameObject.Find( "history_icon_" + ( loop + 1 ) );
			gObjHistoryIcon[ loop ].GetComponent<SpriteRenderer>().sprite = ResourcesCommon.LoadSprite( "Scene/QuizGame/mada_icon" );
		}
	}

	private void InitPlayerObject()
	{
		string player_name = controller.GetCharacterInfo().name;

		gObjCharacterName = GameObject.Find( "character_name" );
		gObjPlayerName = GameObject.Find( "player_name" );

		gObjTouchObject = GameObject.Find( "character_touch_object" );
		// The collider is removed so the character cannot be tapped to open the skill dialog
		// during the first question. UpdateNextQuiz adds a collider back when question 2 starts.
		Destroy( gObjTouchObject.GetComponent<BoxCollider2D>() );

		gObjCharacterName.GetComponent<TextMesh>().text = player_name;
	}

	private void InitSelectorObject()
	{
		int loop = 0;
		ObjTwoSelector = new CButton[ QuizGameDefine.TWO_SELECT_NUM ];
		ObjFourSelector = new CButton[ QuizGameDefine.FOUR_SELECT_NUM ];
		gObjQuizNumber = new GameObject[5];
		ssaQuizNumAnimation = new GameObject[5];

		// ○×クエスチョンセレクトボタンの取得と初期化
		gObjTwoSelectParent = GameObject.Find( "TWO_SELECT" );
		ObjTwoSelector[ 0 ] = GameObject.Find( "TRUE" ).GetComponent( typeof( CButton ) ) as CButton;
		ObjTwoSelector[ 1 ] = GameObject.Find( "FALSE" ).GetComponent( typeof( CButton ) ) as CButton;

		// The ○× buttons start fully transparent, and the Wait state fades them in.
		TwoSelector = new SelectorMenu( ref ObjTwoSelector, new float[] { 1.0f, 1.0f } );
		TwoSelector.SetAlpha( 0.0f );

		// ４択クエスチョンセレクトボタンの取得と初期化
		gObjFourSelectParent = GameObject.Find( "FOUR_SELECT" );
		ObjFourSelector[ 0 ] = GameObject.Find( "01" ).GetComponent( typeof( CButton ) ) as CButton;
		ObjFourSelector[ 1 ] = GameObject.Find( "02" ).GetComponent( typeof( CButton ) ) as CButton;
		ObjFourSelector[ 2 ] = GameObject.Find( "03" ).GetComponent( typeof( CButton ) ) as CButton;
		ObjFourSelector[ 3 ] = GameObject.Find( "04" ).GetComponent( typeof( CButton ) ) as CButton;

		// The four-choice buttons start shifted to x = 6.5 with empty labels. Wait slides them in
		// and fills in the labels once its delay has passed.
		FourSelector = new SelectorMenu( ref ObjFourSelector, new float[] { 0.2f, 0.3f, 0.4f, 0.5f } );
		FourSelector.SetPositionX( 6.5f );
		FourSelector.SetText( new string[] { string.Empty, string.Empty, string.Empty, string.Empty } );

		// クイズ数表示初期化
		for( loop = 0; loop < (int)QuizGameDefine.QUIZ_NUM_MAX; ++loop )
		{
			// The animation and number objects are found by 1-based names. All numbers are hidden
			// here, then only the first one is shown.
			ssaQuizNumAnimation[ loop ] = GameObject.Find( "quest0"+ (loop+1) + "_anime_1_ssa" );
			gObjQuizNumber[ loop ] = GameObject.Find( "00" + ( loop + 1 ) );
			gObjQuizNumber[ loop ].renderer.enabled = false;
		}

		gObjQuizNumber[ 0 ].renderer.enabled = true;

		// クイズカテゴリーによってセレクトボタンを表示を変更
		if( controller.GetSelectionCategory() == QUIZ_SELCTEGORY.OK_NG )
		{
			gObjTwoSelectParent.SetActive( true );
			gObjFourSelectParent.SetActive( false );
		}
		else
		{
			gObjTwoSelectParent.SetActive( false );
			gObjFourSelectParent.SetActive( true );
		}
	}

	private void InitSkillObject()
	{
		// スキルの初期化
		skill = new Skill( "sukiru_ok" );
		// The skill starts inactive but usable. Nothing in this class sets it back to usable, so
		// it can be fired once per scene.
		skill.SetActive( false );
		skill.SetCanActive( true );

		skill_stone_anim = (GameObject.Find( "jewel00_anime_1_ssa" ) as GameObject).GetComponent( typeof( SsaObject ) ) as SsaObject;

		gObjSkillOkIcon = GameObject.Find( "sukiru_ok" );
		// The icon's collider is removed here, so taps on it are not picked up as long as it has
		// no collider.
		Destroy( gObjSkillOkIcon.GetComponent<BoxCollider2D>() );
	}

	private void InitPointObject()
	{
		// ポイントの初期化
		pt_font = GameObject.Find( "POINT_TEXT" ).GetComponent( typeof( PointFont ) ) as PointFont;
		pt_font.LoadSpriteData( 2 );
		gObjClearPoint = GameObject.Find( "clear_point_text" );
		// The "F" format prints the clear threshold with two decimals.
		gObjClearPoint.GetComponent<TextMesh>().text = controller.clear_point.ToString( "F" );
	}

	private void InitDialogObject()
	{
		// ダイアログの初期化
		dialog = GameObject.Find( "DIALOG" ).GetComponent( typeof( Dialog ) ) as Dialog;
		dialog.SetYesButtonText(  "はい" );
		dialog.SetText( "スキルを使用しますか？" );
		dialog.SetNoButtonText( "いいえ" ); 
		// The dialog is set up for the skill prompt by default. The retire handler switches its
		// text and callbacks, which is why CheckTouchSkillIcon sets them again.
		dialog.SetFunc( UseSkill, NoUseSkill );
		dialog.TutorialSetting();
		dialog.SetEnable( false );
	}

	private void InitTimerObject()
	{
		// タイマーの初期化
		ObjLeftTime = GameObject.Find( "left_time_text" ).GetComponent<TextObject3D>();

		timerBar = GameObject.Find( "time_bar" ).GetComponent( typeof( Bar ) ) as Bar;
		timerBar.SetSkill( skill );

		left_time_text_scale = ((Component)ObjLeftTime).gameObject.transform.localScale;
		// The starting remaining time is the full limit, since limit_timer counts elapsed time
		// toward limit_time.
		ObjLeftTime.SetText( GameDefine.FrameToSecond( controller.limit_time ).ToString( "F" ) );
	}

	private void InitSsaObject()
	{
		// 結果発表アニメーション格納
		ssaResultAnimation = new GameObject[ (uint)QUIZ_JUDGE.NONE ];
		ssaResultAnimation[ (uint)QUIZ_JUDGE.SUCCESS ] = GameObject.Find( "seikai00_anime_1_ssa" );
		ssaResultAnimation[ (uint)QUIZ_JUDGE.ERROR ] = GameObject.Find( "fuseikai00_anime_1_ssa" );
		ssaResultAnimation[ (uint)QUIZ_JUDGE.TIMEOUT ] = GameObject.Find( "timeout00_anime_1_ssa" );

		// 球体アニメーション初期化
		ssaSphereAnimation = (GameObject.Find( "gauge00_anime_1_ssa" ) as GameObject).GetComponent( typeof( SsaObject ) )as SsaObject;
		ssaSphereAnimation.SetAnimationEnable( true );

		// スキルアニメーションの初期化
		ssaSkillBgEffect = (GameObject.Find( "skil_effect_anime_1_ssa" ) as GameObject).GetComponent( typeof( SsaObject ) ) as SsaObject;
		ssaSkillBgEffect.SetEnable( false );

		// エフェクト、アニメーションの初期化
		ssaTotalResultAnimation = GameObject.Find( "end00_anime_1_ssa" );
		ssaPointUpEffect = GameObject.Find( "point00_anime_1_ssa" );
		ssaSkillEffect = GameObject.Find( "effect00_anime_1_ssa" );

	}

	protected override void SceaneUpdate()
	{
		// シーンに応じてファンクション実行
		scene[ (uint)controller.crt_sceane ]();
	}

	private void Wait()
	{
		if( !controller.sceane_init_flg )
		{
			controller.sceane_init_flg = true;

			SoundManager.Instance.PlaySE( (int)SE_LIST.SELECT_IN );

			// Runs once per question: plays the intro animation for the current question number
			// and resets the time display to full, normal size and black.
			PlaySsaAnimation( ssaQuizNumAnimation[ (int)controller.crt_quiz_num ], true );

			ObjLeftTime.SetText( GameDefine.FrameToSecond( controller.limit_time ).ToString( "F" ) );
			ObjLeftTime.SetScale( left_time_text_scale );
			ObjLeftTime.SetTextColor( Color.black );

		}

		// After about 1.5 seconds of accumulated deltaTime, the flag is cleared and crt_sceane is
		// incremented to move to Selecting.
		if( controller.res_wait_cnt > 1.5f )
		{
			controller.sceane_init_flg = false;
			controller.crt_sceane++;
			controller.res_wait_cnt = 0.0f;

			switch( controller.GetSelectionCategory() )
			{
			case QUIZ_SELCTEGORY.OK_NG:
				break;
			case QUIZ_SELCTEGORY.SELECT_FOUR:
				// ４択の場合は、ここで問題文を代入する
				FourSelector.SetText( four_quiz.quiz_sel_text );
				break;
			}
		}

		// Both selectors animate every frame. The hidden selector's parent object is inactive, so
		// only the shown one matters.
		TwoSelector.FadeInAnimation( 1.0f, 1.0f );
		FourSelector.SlideInAnimation( 0.0f, 0.75f );

		// Animates the timer bar filling up during the intro.
		timerBar.UpdateAddAnimation( 1.0f, 10 );

		controller.res_wait_cnt += Time.deltaTime;
	}

	private void Selecting()
	{
		// チュートリアルが起動しているか
		bool is_tutorial = TutorialManager.CheckTutorial();

		// チュートリアル起動中はシーン移行不可
		if ( is_tutorial == false )
		{
			// Returns with no timer progress, input or state change, so the game is frozen on this
			// question until CheckTutorial returns true.
			return;
		}

		// クイズ文章のカーソルを流す
		UpdateQuizText();

		// スキル関係の更新
		skill.Update();
		// The skill visual on the character is refreshed only while a skill is running.
		if( skill.IsActive() == true )
		{
			character.UpdateSkillEffect();
		}

		// ボタン判定
		if( !dialog.IsEnable() )
		{
			ButtomPressResponse();
			CheckTouchSkillIcon();

			// マウス情刻印チェック
			if( Input.GetMouseButtonUp( 0 ) )
			{				
				// クリックした場所にColliderが付いているオブジェクトを取得
				// 無ければNullで帰ってくる
				string name = Common2D.GetTouchObjectName();
				// Any clicked collider counts as an answer except the skill icon, the character,
				// the retire button and the "null" no-hit result. The clicked object's name
				// becomes the answer, the object is hidden, and the state moves on to Result.
				if( name != "null" && name != "sukiru_ok" && name != "character_touch_object" && name != "ritaia" )
				{
					user_sel_info.SetSellectedObjectName( name );
					GameObject.Find( user_sel_info.GetSellectedObjectName() ).renderer.enabled = false;
					controller.crt_sceane++;
				}
			}
		}

		// 制限時間を超えたら、回答不能として、正解判定に飛ばす
		if( GameDefine.FrameToSecond( controller.limit_time - controller.limit_timer ) < 0.0f )
		{
			user_sel_info.SetSellectedObjectName( "time_over" );
			controller.crt_sceane = (byte)ACTIVE_SCENE.RESULT;
			dialog.SetEnable( false );
		}

		// タイムのバー更新
		UpdateTimerBar();
	}

	private void Result()
	{
		// 判定後にシーンが起動したら処理
		if( !controller.sceane_init_flg )
		{
			// The judgement runs only on Result's first frame. The lines after this block run
			// every frame until ResultEnd.
			controller.sceane_init_flg = true;

			// 判定後は残り時間をストップする
			ObjLeftTime.StopAnimation();

			/* 正解不正解問わず、スキルを使用時は、強制的に敵殲滅エフェクトを消去する */
			// 回答した選択肢を非アクティブ化
			if( user_sel_info.GetSellectedObjectName() != "time_over" )
			{
				// The "time_over" marker names no object, so only a real answer object is looked
				// up here.
				GameObject.Find( user_sel_info.GetSellectedObjectName() ).renderer.enabled = false;
			}

			// 画面上に表示されているスキルエフェクトを一律で消去
			// プレイヤーの演出
			if ( skill.IsActive() == true )
			{
				// スキルエフェクト消去
				character.HideSkillEffect();
			}

			// クイズカテゴリーに応じて判定へ
			switch( controller.GetSelectionCategory() )
			{
			case QUIZ_SELCTEGORY.OK_NG:
				CheckTwoSelect();
				break;
			case QUIZ_SELCTEGORY.SELECT_FOUR:
				CheckFourSelect();
				break;
			default:
				break;
			}

			// クイズ達成率アイコンの更新
			UpdateHistoryIcon();

			// クイズ問題文の消去
			ObjQuizText.SetText( string.Empty );

			// エフェクト、アニメーションの再生
			// ポイントアップエフェクトを再生
			if ( controller.is_succes == true )
			{
				PlaySsaAnimation( ssaPointUpEffect, true );
			}

			// The judge set by Succes or Failed picks the correct, wrong or timeout animation.
			ssaResultAnimationCopy = PlaySsaAnimation( ssaResultAnimation[ (int)controller.user_answer_type ], true );

		}

		// 正解か失敗のアニメーションを表示
		bool is_skip = false;

		// Runs on every Result frame. After a correct answer, the timer bar drains and the elapsed
		// timer moves a tenth of the remaining gap toward the limit each frame. For example, with
		// a limit of 600 and 300 elapsed it becomes 330, then 357, and the displayed time counts
		// down with it.
		if( controller.is_succes == true )
		{
			timerBar.UpdateSubAnimation( 0.0f, 20 );

			// キャラ表情更新
			character.LaughAnimation();
			controller.limit_timer += ( controller.limit_time - controller.limit_timer ) / 10;

			// タイマの更新
			float time = GameDefine.FrameToSecond( controller.limit_time - controller.limit_timer );
			ObjLeftTime.SetText( time.ToString( "F" ) );
		}
		else
		{
			// キャラ表情更新
			character.CryAnimation();
		}

		if( controller.res_wait_cnt >= 0.5f )
		{
			ssaSphereAnimation.SetAnimationEnable( true );
			// The sphere's end frame shows the score as a percentage of max_point; for example, 40
			// of 200 points gives frame 20.
			ssaSphereAnimation.SetEndFrame( controller.crt_point / (float)controller.max_point * 100.0f );
			ssaSphereAnimation.Play();
		}
		
		
		// 一定時間後、シーンを切り替える
		if( controller.res_wait_cnt >= 1.0f )
		{
			ResultEnd( is_skip );
		}

		// クリックでスキップ
		else if( Input.GetMouseButton( 0 ) )
		{
			ResultEnd( true );
		}

		character.UpdateEmoIcon();
		controller.res_wait_cnt += Time.deltaTime;
	}

	private void ResultEffectScene()
	{
		// Adds 1 per frame rather than deltaTime, so this counter counts frames in this state.
		controller.res_wait_cnt++;
	}

	private void ResultEnd( bool is_skip )
	{
		// Clears the shared per-question state so the next handler runs its one-time setup and
		// starts with no time used.
		controller.sceane_init_flg = false;
		controller.res_wait_cnt = 0.0f;
		controller.limit_timer = 0.0f;
		
		// 正解表示を消去する
		if( ssaResultAnimationCopy )
		{
			ssaResultAnimationCopy.GetComponent<MeshRenderer>().enabled = false; 
		}

		// 問題の終了処理
		if( user_sel_info.GetSellectedObjectName() != "time_over" )
		{
			// Shows again the answer object that Selecting hid. "time_over" has no object, so it
			// is skipped.
			GameObject.Find( user_sel_info.GetSellectedObjectName() ).renderer.enabled = true;
		}

		user_sel_info.SetSellectedObjectName( string.Empty );

		// ゲームが終了したか確認
		if( controller.IsGameEnd() )
		{
			// Jumps directly to TOTAL_RESULT. In the other branch, UpdateNextQuiz loads the next
			// question before control returns to Wait.
			controller.crt_sceane = (byte)ACTIVE_SCENE.TOTAL_RESULT;

			// チュートリアルのお知らせ追加
			TutorialManager.AddGameResultTutorial();
		}
		else
		{
			UpdateNextQuiz();
			controller.crt_sceane = (byte)ACTIVE_SCENE.WAIT;
		}

		// クイズの表示リセット
		if(controller.quiz_sel_category == QUIZ_SELCTEGORY.OK_NG )
		{
			// Returns the selectors to the same state they had at setup, so Wait's fade-in or
			// slide-in plays again. This also re-enables any four-choice buttons a skill had
			// disabled.
			TwoSelector.InitPositions();
			TwoSelector.SetAlpha( 0.0f );
		}
		else
		{
			FourSelector.SetActiveByIndex( new uint[]{ 0,1,2,3 }, true );
			FourSelector.SetText( new string[]{ string.Empty, string.Empty, string.Empty, string.Empty } );
			FourSelector.SetPositionX( 6.5f );
		}

		// 制限時間の表示を初期値に戻す
		ObjLeftTime.SetText( "00.00" );
		timerBar.SetScale( new Vector3( 0.0f, 1.0f, 1.0f) );
		timerBar.SetColor( Color.white );

		// キャラクターの位置と表情を初期化
		character.ChangeFace( true, 0 );
		character.ChangeEmoIcon( (uint)CharacterEmoIcon.EMO_ICON_NONE );
		character.InitPosition();

		// 球体変形を最終位置に設定
		if( is_skip == true )
		{
			// Because a skip ends the result before the sphere finishes animating, the sphere is
			// moved straight to the frame for the current score.
			ssaSphereAnimation.SetAnimationFrame( controller.crt_point / (float)controller.max_point * 100.0f );
		}
	}

	private void TotalResult()
	{
		// チュートリアル起動中はシーン移行不可
		if( TutorialManager.CheckTutorial() == false )
		{
			return;
		}

		// 決着がついた時のシーンが起動したら処理
		if( !controller.sceane_init_flg )
		{
			controller.sceane_init_flg = true;
			
			// 最終リザルトの表示
			PlaySsaAnimation( ssaTotalResultAnimation, true );

			// キャラクタの表情を変更
			ObjLeftTime.StopAnimation();
			// Reaching clear_point counts as a pass. A score of 100 or more also plays an extra
			// sound effect.
			if ( controller.crt_point >= controller.clear_point )
			{
				SoundManager.Instance.PlaySE( (int)SE_LIST.RESULT_SUCCESS );

				if ( controller.crt_point >= 100.0f )
				{
					SoundManager.Instance.PlaySE( (int)SE_LIST.RESULT );
				}

				character.ChangeEmoIcon( (uint)CharacterEmoIcon.EMO_ICON_HAPPY );
				character.ChangeFace( false, 3 );
			}
			else
			{
				if( controller.crt_point <= 0 )
				{
					// A score of zero or below is replaced with the value
					// CharacterLogic.GetNextExp(1) returns, so the result carries that amount
					// rather than nothing.
					controller.crt_point = CharacterLogic.GetNextExp( 1 );
				}

				SoundManager.Instance.PlaySE( (int)SE_LIST.RESULT_FAILD );

				character.ChangeEmoIcon( (uint)CharacterEmoIcon.EMO_ICON_FAIL );
				character.ChangeFace( false, 2 );
			}
		}

		// シーン変更
		if( controller.res_wait_cnt >= 3.0f )
		{
			controller.SetResultInfo( skill );
			controller.crt_sceane++;
			controller.res_wait_cnt = 0.0f;
			controller.sceane_init_flg = false;

			PlaySsaAnimation( ssaSphereFlash, true );
			ChangeScene( "QuizResult" );
		}

		character.UpdateEmoIcon();
		controller.res_wait_cnt += Time.deltaTime;
	}

	private void UpdateTimerBar()
	{
		// The bar is updated with elapsed time and limit, while the text shows remaining time.
		// Below 5 seconds the text pulses in red, and otherwise it keeps its original scale in
		// black.
		timerBar.BarUpdate( controller.limit_timer, controller.limit_time );

		// 残り時間を計算
		float time = GameDefine.FrameToSecond( controller.limit_time - controller.limit_timer );

		// 残り時間が5秒以下になったら文字の色、大きさを変更
		if( time < 5.0f )
		{
			ObjLeftTime.ScaleAnimation();
			ObjLeftTime.SetTextColor( Color.red );

		}
		else
		{
			ObjLeftTime.SetScale( left_time_text_scale );
			ObjLeftTime.SetTextColor( Color.black );
		}

		ObjLeftTime.SetText( time.ToString( "F" ) );

	}

	protected override void SceaneOnGUI()
	{
	}

	private void Succes()
	{
		// 残り制限時間の１／４に達する前回答で、一律８ポイント－ＧＡＰ　達する後回答で０～8ポイント‐ＧＡＰ
		if( controller.limit_timer < (controller.limit_time / 4.0f ) )
		{
			controller.crt_point += 8;
		}
		else
		{
			controller.crt_point += 8 - 8 * ( ( (float)controller.limit_timer / (float)controller.limit_time ) );
		}
		
		controller.crt_point += 12;

		pt_font.SetNumber( controller.crt_point );
		SoundManager.Instance.PlaySE( (int)SE_LIST.ANSWER_RIGHT );
		character.ChangeFace( false, 1 );
		character.ChangeEmoIcon( (uint)CharacterEmoIcon.EMO_ICON_HIT );
		controller.user_answer_type = QUIZ_JUDGE.SUCCESS;
		controller.is_succes = true;
	}

	private void Failed()
	{
		// “正解”の結果が、“Timeout”通知を兼ねているので
		if( user_sel_info.GetSellectedObjectName() != "time_over" )
		{
			controller.user_answer_type = QUIZ_JUDGE.ERROR;

			character.ChangeEmoIcon( (uint)CharacterEmoIcon.EMO_ICON_MISS );
		}
		else
		{
			controller.user_answer_type = QUIZ_JUDGE.TIMEOUT;

			character.ChangeEmoIcon( (uint)CharacterEmoIcon.EMO_ICON_FAIL );

			ObjLeftTime.SetText( "00.00" );
		}

		SoundManager.Instance.PlaySE( (int)SE_LIST.ANSWER_WRONG );
		character.ChangeFace( false, 2 );
		controller.is_perfect = false;
		controller.is_succes = false;

	}

	private void UpdateNextQuiz()
	{
		// crt_quiz_num is 0-based and is increased here before it is used as the index for the new
		// question.
		controller.crt_quiz_num++;

		switch( controller.crt_quiz_num )
		{
		// Starting the second question adds the skill tutorial and puts a 2×5 collider back on the
		// character, so tapping the character can open the skill dialog. Starting the third
		// question adds the tutorial on using the skill.
		case 1:
			TutorialManager.AddSkillTutorial();

			gObjTouchObject.AddComponent<BoxCollider2D>();
			gObjTouchObject.GetComponent<BoxCollider2D>().size = new Vector2( 2.0f, 5.0f );
			break;
		case 2:
			TutorialManager.AddUsedSkillTutorial();
			break;
		}

		// 次のクエスチョンをセット
		if( controller.GetSelectionCategory() == QUIZ_SELCTEGORY.OK_NG )
		{
			two_quiz = controller.GetTwoSelectQuizByIndex( controller.crt_quiz_num );
		}
		else if( controller.GetSelectionCategory() == QUIZ_SELCTEGORY.SELECT_FOUR )
		{
			FourSelector.InitAnimationFrame();			
			four_quiz = controller.GetFourSelectQuizByIndex( controller.crt_quiz_num );
		}
		ObjQuizText.SetText( string.Empty );

		ObjQuizText.InitTextCursol();
		// An active skill lasts only one question, so its state and background effect are cleared
		// here.
		skill.SetActive( false );
		ssaSkillBgEffect.SetEnable( false );

		// クイズ数表示更新
		gObjQuizNumber[ controller.crt_quiz_num - 1 ].renderer.enabled = false;
		gObjQuizNumber[ controller.crt_quiz_num ].renderer.enabled = true;
	}

	private void UpdateHistoryIcon()
	{
		// ファイルから読み込みへ
		ResourcesCommon.RootDir = "NotAssetBundle/";
		
		// The result icon for the question just judged is set to a circle for correct or a cross
		// for incorrect.
		if( controller.is_succes )
		{
			gObjHistoryIcon[ controller.crt_quiz_num ].GetComponent<SpriteRenderer>().sprite = ( ResourcesCommon.LoadSprite(  "Scene/QuizGame/maru_icon" ) );
		}
		else
		{
			gObjHistoryIcon[ controller.crt_quiz_num ].GetComponent<SpriteRenderer>().sprite = ( ResourcesCommon.LoadSprite( "Scene/QuizGame/batu_icon" ) );
		}
	}

	private void CheckTwoSelect()
	{
		// ここで帰ってくるのは、失敗時も含む
		
		// 回答オブジェクト
		string choice = user_sel_info.GetSellectedObjectName();
		string CHOICE_FALSE = "maru";		// 回答○Object名
		string CHOICE_TRUE = "batu";		// 回答×Object名

		// A correct ○× answer is "maru" when the answer is true, or "batu" when it is false. Any
		// other name, including "time_over", counts as a failure, except "sukiru_ok".
		if( choice == CHOICE_FALSE && two_quiz.answer == true )
		{
			Succes();
		}
		else if( choice == CHOICE_TRUE && two_quiz.answer == false )
		{
			Succes();
		}
		else if( choice != "sukiru_ok" )
		{
			Failed();
		}
	}

	private void CheckFourSelect()
	{
		string choice = user_sel_info.GetSellectedObjectName();

		// Correct when the clicked object's name equals the text form of answer_num. Any other
		// name except "null" and "sukiru_ok" calls Failed.
		if( choice == four_quiz.answer_num.ToString() )
		{
			Succes();
		}
		else if( choice != "null" && choice != "sukiru_ok" )
		{
			Failed();
		}

	}

	private void CheckTouchSkillIcon()
	{
		// スキルアイコンを押下時、ダイアログを開く
		// 押下しているオブジェクト名を取得
		string touch_name = Common2D.GetTouchObjectName();

		// The skill icon and the character both open the skill dialog, but only when the button is
		// released and the skill is still usable. The dialog text and callbacks are set again here
		// because the retire prompt may have changed them.
		if( Input.GetMouseButtonUp( 0 ) )
		{
			if( touch_name == "sukiru_ok" || touch_name == "character_touch_object" )
			{
				// スキルが使用可能か確認
				if( skill.CanActive() == true )
				{
					SoundManager.Instance.PlaySE( (int)SE_LIST.BUTTON );
					dialog.SetEnable( true );
					dialog.SetText( "スキルを使用しますか？" );
					dialog.SetFunc( UseSkill, NoUseSkill );
				}
			}
		}
	}

	private void CheckTouchRetireIcon()
	{
		string touch_name = Common2D.GetTouchObjectName();

		if( Input.GetMouseButtonUp( 0 ) )
		{
			// リタイアボタン押下時
			if( touch_name == "ritaia" )
			{
				SoundManager.Instance.PlaySE( (int)SE_LIST.BUTTON );
				dialog.SetEnable( true );
				dialog.SetText( "リタイアしますか？\n※記録は破棄されます" );
				// Reuses the dialog with Retire as the "yes" action. NoUseSkill only closes the
				// dialog.
				dialog.SetFunc( Retire, NoUseSkill );
			}
		}
	}
	
	private void UpdateQuizText()
	{
		string quiz_text = string.Empty;

		// 再生するクイズ文
		if ( controller.GetSelectionCategory() == QUIZ_SELCTEGORY.OK_NG )
		{
			quiz_text = two_quiz.quiz_text;
		}
		else if ( controller.GetSelectionCategory() == QUIZ_SELCTEGORY.SELECT_FOUR )
		{
			quiz_text = four_quiz.quiz_text;
		}

		ObjQuizText.UpdateTextCursol( quiz_text );

		// 制限時間進行
		if( skill.IsActive() == false )
		{
			// When no skill is active, elapsed time grows by 60 per second of deltaTime; for
			// example, a 1/30 s frame adds 2. With effect type 1, frames where GetCurrentTime() is
			// a multiple of 3 add only 20 per second, and the other frames fall through to the
			// normal rate. Effect type 2 resets the timer to 0 on every frame.
			controller.limit_timer += Time.deltaTime * 60;
		}
		else if( skill.effect_type == 1 && ( skill.GetCurrentTime() % 3 ) == 0 )
		{
			// タイマーを遅くする
			controller.limit_timer += Time.deltaTime * 20;
		}
		else if( skill.effect_type == 2 )
		{
			// タイマー止める
			controller.limit_timer = 0 ;
		}
		else
		{
			controller.limit_timer += Time.deltaTime * 60;
		}
	}

	//--- 使うスキルを決定、ダイアログの削除 ---
	private void UseSkill()
	{
		SoundManager.Instance.PlaySE( (int)SE_LIST.SKILL );
		// SetCanActive(false) stops the dialog from opening again. SetActive(true) makes
		// UpdateQuizText and the character effect react until the next question starts.
		skill.SetActive( true );
		skill.SetCanActive( false );
		dialog.SetEnable( false );

		PlaySsaAnimation( ssaSkillEffect, true );
		ssaSkillBgEffect.SetEnable( true );

		character.InitSkillEffect();

		// スキルアイコン取っ手の演出
		SkillAction( skill.effect_type );
		skill_stone_anim.Pause();
		skill_stone_anim.SetEnable( false );

	}

	//--- 使わないスキルを決定、ダイアログの削除 ---
	private void NoUseSkill()
	{
		dialog.SetEnable( false );
	}

	//--- リタイアボタン押下時 ---
	private void Retire()
	{
		ChangeScene( "QuizSelect" );
	}

	// ボタンの大きさの更新、効果音の演出
	private void ButtomPressResponse()
	{
		// Both selectors are checked every frame, and each one that reports a touch plays the
		// button sound.
		if( FourSelector.CheckTouchButton() == true )
		{
			SoundManager.Instance.PlaySE( (int)SE_LIST.BUTTON );
		}

		if( TwoSelector.CheckTouchButton() == true )
		{
			SoundManager.Instance.PlaySE( (int)SE_LIST.BUTTON );
		}
	}

	// 使用したスキルによって演出を分岐
	private void SkillAction( uint skill_id )
	{

		switch( skill_id )
		{
		// The first two skills need no setup here; their effect comes from skill.effect_type in
		// UpdateQuizText.
		case QuizGameDefine.SKILL_1_TIME_SCALE:
			break;
		case QuizGameDefine.SKILL_2_TIME_SCALE:
			break;
		case QuizGameDefine.SKILL_3_SELECT_CUT:
			// The two-choice version disables the single wrong button. The four-choice version
			// disables one wrong option for this skill and two for the next one.
			if( controller.quiz_sel_category == QUIZ_SELCTEGORY.OK_NG )
			{
				uint index = two_quiz.GetDifferent();

				TwoSelector.SetActiveByIndex( new uint[] { index },false );
			}
			else
			{
				uint[] indices = four_quiz.GetDifferentNumber( 1 );
				FourSelector.SetActiveByIndex( indices, false );
			}
			break;
		case QuizGameDefine.SKILL_4_SELECT_CUT:
			if( controller.quiz_sel_category == QUIZ_SELCTEGORY.OK_NG )
			{
				uint index = two_quiz.GetDifferent();
				TwoSelector.SetActiveByIndex( new uint[] { index },false );
			}
			else
			{
				uint[] indices = four_quiz.GetDifferentNumber( 2 );
				FourSelector.SetActiveByIndex( indices, false );
			}
			break;
		case QuizGameDefine.SKILL_5_RE_QUIZ:
			// Replaces the current question with the one at index 5, restarts the text cursor and
			// resets elapsed time to 0.
			if( controller.quiz_sel_category == QUIZ_SELCTEGORY.OK_NG )
			{
				two_quiz = controller.GetTwoSelectQuizByIndex( 5 );
				ObjQuizText.SetText( two_quiz.quiz_text );
			}
			else
			{
				four_quiz = controller.GetFourSelectQuizByIndex( 5 );
				FourSelector.SetText( four_quiz.quiz_sel_text );
			}
			ObjQuizText.InitTextCursol();
			controller.limit_timer = 0;

			break;
		case QuizGameDefine.SKILL_6_FEV:
			// Gives back the full time limit for the current question by resetting elapsed time to
			// 0.
			controller.limit_timer = 0;
			break;
		default:
			break;

		}
	}
}
