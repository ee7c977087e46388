/*
 * Runs one round of a Unity quiz game as a per-frame state machine: SceaneUpdate looks up a
 * handler in the scene array by controller.crt_sceane and calls it every frame. The controller
 * holds the shared round state (current scene, quiz index, frame-based timer, points, wait counter
 * and a first-frame flag), and each handler mutates it to move on. A round cycles Wait, Selecting
 * and Result for each quiz, then goes to TotalResult and loads the QuizResult scene. Awake-time
 * setup builds the controller and character before Start-time setup finds the quiz, selector,
 * timer, point and dialog objects. A one-time skill, offered through a yes/no dialog, can slow or
 * freeze the timer, remove choices, swap the quiz or refill the time.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuizGame : MainSceneBase
{

	/// <summary>
	/// Handlers indexed by the SCENE enum values; SceaneUpdate calls the one matching
	/// controller.crt_sceane each frame.
	/// </summary>
	public ActiveScene[] scene;
	public QuizGameController controller;

	public CategorySelectInfo category_info;

	public Character character;
	public UserSelectInfo user_sel_info;
	public GameObject gObjSkillOkIcon;
	public Skill skill;
	public SsaObject skill_stone_anim;

	public float ba = 0;
	public CButton[] ObjTwoSelector;
	public CButton[] ObjFourSelector;

	public GameObject player;
	public GameObject gObjCharacterName;
	public GameObject gObjPlayerName;

	public GameObject timer_bar;

	public GameObject gObjQuizCategoryText;
	public GameObject gObjQuizSelCategoryText;
	public string[] cetegory_texts;
	public string[] sel_cetegory_texts;
	public GameObject gObjPoint;
	public PointFont pt_font;
	public GameObject gObjClearPoint; 

	public GameObject gObjQuizText;
	public TextObject3D ObjQuizText;
	public GameObject[] gObjQuizNumber;

	public FourSelectQuiz four_quiz;
	public GameObject gObjFourSelectParent;
	public SelectorMenu FourSelector;

	public TwoSelectQuiz two_quiz;
	public GameObject gObjTwoSelectParent;
	public SelectorMenu TwoSelector;

	public GameObject gObjTimer;
	public GameObject gObjTimerBg;
	public GameObject gObjLeftTimeText;
	public Vector3 left_time_text_scale;
	public Bar timerBar;
	public TextObject3D ObjLeftTime;
	public GameObject gObjTotalResultText;
	public GameObject gObjResultText;
	public GameObject[] gObjHistoryIcon;

	public GameObject gObjDialogParent;
	public Dialog dialog;

	public SsaObject ssaSphereAnimation;
	public SsaObject ssaSkillBgEffect;
	public GameObject ssaTotalResultAnimation; 
	public GameObject[] ssaResultAnimation;
	public GameObject[] ssaQuizNumAnimation;
	public GameObject ssaResultAnimationCopy;
	public GameObject ssaTouchAnimation;
	public GameObject ssaPointUpEffect;
	public GameObject ssaSkillEffect;
	public GameObject ssaSphereFlash;

	/// <summary>
	/// Builds the controller from the category chosen before this scene, so it must run before any
	/// Init method that reads controller.
	/// </summary>
	protected override void SceaneAwake()
	{
		SceneAssetLoad("SCENE_QUIZ_GAME");
		category_info = GameController.SelectInfo;
		controller = new QuizGameController(category_info);
		controller.sceane_init_flg = false;

		// Several handlers advance with crt_sceane++, so the slots must follow the enum order
		// WAIT, SELECTING, RESULT, RESULT_EFFECTING, TOTAL_RESULT.
		scene = new ActiveScene[6];
		scene[(int)SCENE.WAIT] = Wait;
		scene[(int)SCENE.SELECTING] = Selecting;
		scene[(int)SCENE.RESULT] = Result;
		scene[(int)SCENE.RESULT_EFFECTING] = ResultEffectScene;
		scene[(int)SCENE.TOTAL_RESULT] = TotalResult;

		cetegory_texts = new string[]{
			"アニメ・娯楽",
			"スポーツ",
			"芸能",
			"学問",
		};
		sel_cetegory_texts = new string[]{
			"○×",
			"4択",
		};

		ssaTouchAnimation = GameObject.Find("touch00_anime_1_ssa");
		ssaSphereFlash = GameObject.Find("illumine00_anime_1_ssa");
		// The result animations looked up here are later indexed by controller.user_answer_type.
		InitSsaObject();
		user_sel_info = new UserSelectInfo();
		uint character_id = controller.GetCharacterInfo().id;
		SetAndLoadCharacterAsset("CHARACTER_ROOT",character_id,string.Empty);
		InitPlayerObject();
		InitQuizCategoryObject();
		InitSkillObject();
	}

	private void DebugSetteing()
	{
		GameController.SelectInfo = new CategorySelectInfo
		{
			quiz_sel_category = 1,
			quiz_category = 1,
			difficult = 1,		
		};
	}

	/// <summary>
	/// Start-time setup; InitTimerObject passes skill to the timer bar, so it relies on
	/// InitSkillObject having already created it.
	/// </summary>
	protected override void SceaneStart()
	{
		InitQuizObject();
		InitSelectorObject();
		InitTimerObject();
		InitPointObject();
		InitDialogObject();
		character = GameObject.Find("CHARACTER_ROOT").GetComponent<Character>();

		SoundManager.Instance.PlayBGM((uint)SE_NUM.BGM_GAME);
	}

	private void InitQuizCategoryObject()
	{
		gObjQuizCategoryText = GameObject.Find("quiz_category");
		gObjQuizSelCategoryText = GameObject.Find("sel_category");

		// quiz_category is 1-based while the text array is 0-based, so category 2 shows "スポーツ".
		// Selection categories other than 1 or 2 leave both texts unchanged.
		int cetegory_text_index = category_info.quiz_category-1;
		switch (controller.GetSelectionCategory()) 
		{
			case 1:
			gObjQuizCategoryText.GetComponent<TextMesh>().text = cetegory_texts[cetegory_text_index];
			gObjQuizSelCategoryText.GetComponent<TextMesh>().text = "○×";
			break;
			case 2:
			gObjQuizCategoryText.GetComponent<TextMesh>().text = cetegory_texts[cetegory_text_index];
			gObjQuizSelCategoryText.GetComponent<TextMesh>().text = "4択";
			break;
		}
	}

	private void InitQuizObject()
	{
		int i = 0;
		gObjQuizText = GameObject.Find("quiz_text");
		ObjQuizText  = GameObject.Find("quiz_text").GetComponent<TextObject3D>();
		ObjQuizText.SetParam(0,0,false,0);
		// Text reveal speed is chosen from the difficulty through QuizGameDefine.
		ObjQuizText.SetCursolSpeed(QuizGameDefine.GetCursolSpeedByDifficult((uint)GameController.sel_info.GetDifficult()));
		two_quiz = controller.GetTwoSelectQuizByIndex(0);
		four_quiz = controller.GetFourSelectQuizByIndex(0);
		// LoadSprite paths are relative to this root, so it is set before the icons load.
		ResourcesCommon.RootDir = "NotAssetBundle/";
		gObjHistoryIcon = new GameObject[5];
		// The five history icons start with the same sprite, which UpdateHistoryIcon later
		// replaces per quiz.
		for(i = 0;i<gObjHistoryIcon.Length;i++)
		{
			gObjHistoryIcon[i] = GameObject.Find("history_icon_" +(i+1));
			gObjHistoryIcon[i].GetComponent<SpriteRenderer>().sprite = ResourcesCommon.LoadSprite("Scene/QuizGame/mada_icon");
		}
	}

	private void InitPlayerObject()
	{
		string player_name = controller.GetCharacterInfo().name;
		gObjCharacterName = GameObject.Find("character_name"); 
		gObjPlayerName = GameObject.Find("player_name"); 
		gObjCharacterName.GetComponent<TextMesh>().text  = player_name;

	}

	private void InitSelectorObject()
	{	
		int i = 0;
		ObjTwoSelector = new CButton[2];
		ObjFourSelector = new CButton[4];
		gObjQuizNumber = new GameObject[5];
		ssaQuizNumAnimation =new GameObject[5];
		gObjTwoSelectParent = GameObject.Find("TWO_SELECT");
		ObjTwoSelector[0] = GameObject.Find("TRUE").GetComponent<CButton>();
		ObjTwoSelector[1] = GameObject.Find("FALSE").GetComponent<CButton>();
		// The two-choice buttons start fully transparent and fade in during Wait.
		TwoSelector = new SelectorMenu(ref ObjTwoSelector,new float[]{1.0f,1.0f});
		TwoSelector.SetAlpha(0.0f);

		gObjFourSelectParent = GameObject.Find("FOUR_SELECT");
		ObjFourSelector[0] = GameObject.Find("01").GetComponent<CButton>();
		ObjFourSelector[1] = GameObject.Find("02").GetComponent<CButton>();
		ObjFourSelector[2] = GameObject.Find("03").GetComponent<CButton>();
		ObjFourSelector[3] = GameObject.Find("04").GetComponent<CButton>();
		// The four-choice buttons start at x 6.5 with empty labels. Wait slides them in and fills
		// the labels once the quiz number animation has played.
		FourSelector = new SelectorMenu(ref ObjFourSelector,new float[]{0.2f,0.4f,0.6f,0.8f});
		FourSelector.SetPositionX(6.5f);
		FourSelector.SetText(new string[]{string.Empty,string.Empty,string.Empty,string.Empty});
		// Only the first quiz number is shown; UpdateNextQuiz hides the previous number and shows
		// the next.
		for(i=0;i<5;i++)
		{
			ssaQuizNumAnimation[i] = GameObject.Find("quest0" + (i+1) + "_anime_1_ssa");
			gObjQuizNumber[i] = GameObject.Find("00" + (i+1)); 
			gObjQuizNumber[i].GetComponent<Renderer>().enabled = false;
		}
		gObjQuizNumber[0].GetComponent<Renderer>().enabled = true;

		// Category 1 uses the two-choice panel; any other value uses the four-choice panel.
		if(controller.GetSelectionCategory() == 1)
		{
			gObjTwoSelectParent.SetActive(true);
			gObjFourSelectParent.SetActive(false);
		}
		else
		{
			gObjTwoSelectParent.SetActive(false);
			gObjFourSelectParent.SetActive(true);
		}
	}

	private void InitSkillObject()
	{
		// SetCanActive(true) makes the skill usable once; UseSkill clears it and nothing here sets
		// it again.
		skill = new Skill("sukiru_ok");
		skill.SetActive(false);
		skill.SetCanActive(true);
		skill_stone_anim = GameObject.Find("jewel00_anime_1_ssa").GetComponent<SsaObject>();
		gObjSkillOkIcon = GameObject.Find("sukiru_ok");


	}

	private void InitPointObject()
	{
		pt_font = GameObject.Find("POINT_TEXT").GetComponent<PointFont>();
		pt_font.LoadSpriteData(2);
		gObjClearPoint = GameObject.Find("clear_point_text");
		gObjClearPoint.GetComponent<TextMesh>().text = controller.clear_point.ToString("F");
	}

	private void InitDialogObject()
	{
		dialog = GameObject.Find("DIALOG").GetComponent<Dialog>();
		dialog.SetYesButtonText("はい");
		dialog.SetText("スキルを使用しますか？");
		dialog.SetNoButtonText("いいえ");
		dialog.SetFunc(UseSkill,NoUseSkill);
		dialog.SetEnable(false);
	}

	private void InitTimerObject()
	{
		ObjLeftTime = GameObject.Find("left_time_text").GetComponent<TextObject3D>();
		timerBar = GameObject.Find("time_bar").GetComponent<Bar>();
		timerBar.SetSkill(skill);


		// Keeps the original scale so the pulsing low-time text can be restored in UpdateTimerBar
		// and Wait.
		left_time_text_scale = ObjLeftTime.gameObject.transform.localScale;
		ObjLeftTime.SetText(GameDefine.FrameToSecond(controller.limit_time).ToString("F"));
	}

	private void InitSsaObject()
	{

		// Slots are indexed by ANSWER_TYPE so Result can pick the animation straight from
		// user_answer_type.
		ssaResultAnimation = new GameObject[3];
		ssaResultAnimation[(int)ANSWER_TYPE.TRUE] = GameObject.Find ("seikai00_anime_1_ssa");
		ssaResultAnimation[(int)ANSWER_TYPE.FALSE] = GameObject.Find ("fuseikai00_anime_1_ssa");
		ssaResultAnimation[(int)ANSWER_TYPE.TIME_OVER] = GameObject.Find ("timeout00_anime_1_ssa");

		ssaSphereAnimation = GameObject.Find("gauge00_anime_1_ssa").GetComponent<SsaObject>();	
		ssaSphereAnimation.SetAnimationEnable(true);
		ssaSkillBgEffect = GameObject.Find("skil_effect_anime_1_ssa").GetComponent<SsaObject>();
		ssaSkillBgEffect.SetEnable(false);
		ssaTotalResultAnimation = GameObject.Find("end00_anime_1_ssa");	
		ssaPointUpEffect = GameObject.Find("point00_anime_1_ssa");
		ssaSkillEffect = GameObject.Find("effect00_anime_1_ssa");  
		return;
	}

	protected override void SceaneUpdate()
	{
		scene[(int)controller.crt_sceane]();
	}

	/// <summary>
	/// Answer state for one quiz. The timer advances in UpdateQuizText even while the dialog is
	/// open, and a time-out closes the dialog.
	/// </summary>
	private void Selecting()
	{
		UpdateQuizText();
		skill.Update();
		if(skill.IsActive())
		{
			character.UpdateSkillEffect();
		}
		// While the skill or retire dialog is open, answer, skill and retire touches are all
		// ignored.
		if(!dialog.IsEnable())
		{
			ButtomPressResponse();
			CheckTouchSkillIcon();
			CheckTouchRetireIcon();

			if(Input.GetMouseButtonUp(0))
			{	
				string ret = Common2D.GetTouchObjectName();
				// The "null" result, the skill icon, the character and the retire icon are handled
				// elsewhere, so only other touched objects count as answers. The chosen object is
				// hidden and crt_sceane++ moves SELECTING to RESULT.
				if(ret != "null" &&
				   ret != "sukiru_ok" &&
				   ret != "character_touch_object" &&
				   ret != "ritaia")
				{
					user_sel_info.SetSellectedObjectName(ret);
					GameObject.Find(user_sel_info.GetSellectedObjectName()).GetComponent<Renderer>().enabled = false;
					controller.crt_sceane ++;
				}
			}
		}

		// limit_timer counts frames toward limit_time. A time-out is recorded as the name
		// "time_over", which the result checks treat as a wrong answer.
		if(GameDefine.FrameToSecond(controller.limit_time-controller.limit_timer) < 0.0f)
		{
			user_sel_info.SetSellectedObjectName("time_over");
			controller.crt_sceane = (int)SCENE.RESULT;
			dialog.SetEnable(false);
		}

		UpdateTimerBar();

	}

	/// <summary>
	/// Shows the quiz number, then after 1.5 seconds of res_wait_cnt advances to SELECTING. The
	/// selector fade or slide and timer bar fill run every frame of the wait.
	/// </summary>
	private void Wait()
	{
		// sceane_init_flg makes this block run only on the first frame of the state. Each state
		// clears it again when it leaves.
		if(!controller.sceane_init_flg)
		{
			controller.sceane_init_flg = true;
			SoundManager.Instance.PlaySE((uint)SE_NUM.NEXT_QUIZ_SE);
			PlaySsaAnimation(ssaQuizNumAnimation[(int)controller.crt_quiz_num],true);
			ObjLeftTime.SetText(GameDefine.FrameToSecond(controller.limit_time).ToString("F"));
			ObjLeftTime.SetScale(left_time_text_scale);
			ObjLeftTime.SetTextColor(Color.black);
		}
		if(controller.res_wait_cnt > 1.5f)
		{
			controller.sceane_init_flg = false;
			controller.crt_sceane ++;
			controller.res_wait_cnt = 0.0f;
			switch (controller.GetSelectionCategory()) 
			{
				case 2:
					FourSelector.SetText(four_quiz.quiz_sel_text);
					break;
				default:
					break;
			}
		}
		TwoSelector.FadeInAnimation(1.0f,1.0f);
		FourSelector.SlideInAnimation(0.0f,0.75f);
		timerBar.UpdateAddAnimation(1.0f,10);
		controller.res_wait_cnt += Time.deltaTime;
	}

	/// <summary>
	/// Judges the answer on the first frame, then animates for up to one second before ResultEnd.
	/// Holding the mouse button ends it early.
	/// </summary>
	private void Result()
	{
		if(!controller.sceane_init_flg)
		{
			controller.sceane_init_flg = true;
			ObjLeftTime.StopAnimation();
			// "time_over" is not a scene object, so it is never looked up.
			if(user_sel_info.GetSellectedObjectName() != "time_over")
			{
				GameObject.Find(user_sel_info.GetSellectedObjectName()).GetComponent<Renderer>().enabled = false;
			}
			if(skill.IsActive())
			{
				character.HideSkillEffect();
			}
			switch(controller.GetSelectionCategory())
			{
				case 1:
					CheckTwoSelect();
					break;
				case 2:
					CheckFourSelect();
					break;
				default:
					break;
			}
			UpdateHistoryIcon();
			ObjQuizText.SetText(string.Empty);
			if(controller.is_succes)
			{
				PlaySsaAnimation(ssaPointUpEffect,true);
			}
			// The returned instance is kept so ResultEnd can hide it.
			ssaResultAnimationCopy = PlaySsaAnimation(ssaResultAnimation[(int)controller.user_answer_type],true);
		}
		if(controller.is_succes)
		{
			timerBar.UpdateSubAnimation(0.0f,20);
			character.LaughAnimation();
			// Each frame moves limit_timer a tenth of the way to limit_time, so the shown
			// remaining time drains toward zero. For example, with limit_time 600 and limit_timer
			// 300 it becomes 330, then 357.
			controller.limit_timer += (controller.limit_time - controller.limit_timer) / 10.0f;
			float left_time = GameDefine.FrameToSecond(controller.limit_time - controller.limit_timer);
			ObjLeftTime.SetText(left_time.ToString("F"));
		}
		else
		{
			character.CryAnimation();
		}

		if(controller.res_wait_cnt >= 0.5f)
		{
			ssaSphereAnimation.SetAnimationEnable(true);
			// The gauge end frame is the score as a percentage of max_point.
			ssaSphereAnimation.SetEndFrame(controller.crt_point/controller.max_point*100.0f);
			ssaSphereAnimation.Play();

		}
		if(controller.res_wait_cnt >= 1.0f)
		{
			ResultEnd(false);
		}
		else if(Input.GetMouseButton(0))
		{
			ResultEnd(true);
		}
		character.UpdateEmoIcon();
		controller.res_wait_cnt += Time.deltaTime;
	}

	/// <summary>
	/// Only counts frames; no state shown here sets crt_sceane to RESULT_EFFECTING.
	/// </summary>
	private void ResultEffectScene()
	{

		controller.res_wait_cnt ++;
	}

	/// <summary>
	/// Resets per-quiz state and chooses TOTAL_RESULT or the next WAIT. is_skip also snaps the
	/// gauge to the score, because a skipped result may end before the gauge plays at 0.5 seconds.
	/// </summary>
	private void ResultEnd(bool is_skip)
	{
		controller.sceane_init_flg = false;
		controller.res_wait_cnt = 0.0f;
		controller.limit_timer = 0.0f;
		if(ssaResultAnimationCopy)
		{
			ssaResultAnimationCopy.GetComponent<MeshRenderer>().enabled = false;
		}
		if(user_sel_info.GetSellectedObjectName() != "time_over")
		{
			// Shows the chosen answer object again, because Selecting and Result both hid it.
			GameObject.Find(user_sel_info.GetSellectedObjectName()).GetComponent<Renderer>().enabled = true;
		}
		user_sel_info.SetSellectedObjectName(string.Empty);
		if(controller.IsGameEnd())
		{
			controller.crt_sceane =(int)SCENE.TOTAL_RESULT;
			controller.SetResultInfo(skill);
		}
		else
		{
			UpdateNextQuiz();
			controller.crt_sceane = (int)SCENE.WAIT;
		}
		if(controller.quiz_sel_category == 1)
		{
			TwoSelector.InitPositions();
			TwoSelector.SetAlpha(0.0f);
		}
		else
		{
			FourSelector.SetAlpha(1.0f);
			FourSelector.SetPositionX(6.5f);
			FourSelector.SetText(new string[]{string.Empty,string.Empty,string.Empty,string.Empty});
		}
		ObjLeftTime.SetText("00.00");
		timerBar.SetScale(new Vector3(0.0f,1.0f,1.0f));
		timerBar.SetColor(Color.white);
		character.ChangeFace(true,(int)FaceState.NORMAL);
		character.ChangeEmoIcon((uint)EmoState.NONE);
		character.InitPosition();
		if(is_skip)
		{
			ssaSphereAnimation.SetAnimationFrame(controller.crt_point/controller.max_point*100.0f);
		}

	}

	/// <summary>
	/// Shows the final outcome for three seconds and then loads the QuizResult scene. Reaching
	/// clear_point counts as cleared, and 100 points plays an extra sound.
	/// </summary>
	private void TotalResult()
	{
		if(!controller.sceane_init_flg)
		{
			controller.sceane_init_flg = true;
			PlaySsaAnimation(ssaTotalResultAnimation,true);
			if(controller.crt_point >= controller.clear_point)
			{
				SoundManager.Instance.PlaySE((uint)SE_NUM.CLEAR_SE);
				if(controller.crt_point >= 100.0f)
				{
					SoundManager.Instance.PlaySE((uint)SE_NUM.SKIN_SE);
				}
				character.ChangeEmoIcon((uint)EmoState.HAPPY);
				character.ChangeFace(false,(int)FaceState.FAST);
			}
			else
			{
				SoundManager.Instance.PlaySE((uint)SE_NUM.FAILED_SE);
				character.ChangeEmoIcon((uint)EmoState.SAD);
				character.ChangeFace(false,(int)FaceState.SAD);
			}
		}
		if(controller.res_wait_cnt >= 3.0f)
		{
			controller.crt_sceane ++;
			controller.res_wait_cnt = 0.0f;
			controller.sceane_init_flg =false;
			PlaySsaAnimation(ssaSphereFlash,true);
			ChangeScene("QuizResult");
		}
		character.UpdateEmoIcon();
		controller.res_wait_cnt += Time.deltaTime;

	}

	/// <summary>
	/// Under five seconds left the text turns red and pulses. Otherwise its stored scale and black
	/// color are restored each frame.
	/// </summary>
	private void UpdateTimerBar()
	{
		timerBar.BarUpdate(controller.limit_timer,controller.limit_time);
		float left_time = GameDefine.FrameToSecond(controller.limit_time-controller.limit_timer);

		if(left_time < 5.0f)
		{
			ObjLeftTime.ScaleAnimation();
			ObjLeftTime.SetTextColor(Color.red);
		}
		else
		{
			ObjLeftTime.SetScale(left_time_text_scale);
			ObjLeftTime.SetTextColor(Color.black);
		}
		ObjLeftTime.SetText(left_time.ToString("F"));
	}

	protected override void SceaneOnGUI()
	{
	}


	/// <summary>
	/// Time bonus: a full 8 points while under a quarter of limit_time has passed, otherwise 8
	/// scaled by the unused fraction, plus a flat 12. For example, with limit_time 600 and
	/// limit_timer 300 it gives 8-4+12=16. The best case is 20 per quiz, so five fast correct
	/// answers make 100.
	/// </summary>
	private void Succes()
	{
		if(controller.limit_timer < controller.limit_time/4.0f)
		{
			controller.crt_point += 8.0f;
		}
		else
		{
			controller.crt_point += 8.0f 
									- 8.0f 
									* (controller.limit_timer / controller.limit_time);
		}
		controller.crt_point += 12;
		pt_font.SetNumber(controller.crt_point);
		SoundManager.Instance.PlaySE((uint)SE_NUM.RIGHT_SE);
		character.ChangeFace(false,(int)FaceState.WARAI);
		character.ChangeEmoIcon((uint)EmoState.WADAI);
		controller.user_answer_type = (int)ANSWER_TYPE.TRUE;
		controller.is_succes = true;
	}

	/// <summary>
	/// A time-out gets its own answer type and icon, and the remaining time shows as zero. Any miss
	/// also clears is_perfect.
	/// </summary>
	private void Failed()
	{
		if(user_sel_info.GetSellectedObjectName() != "time_over")
		{
			controller.user_answer_type = (int)ANSWER_TYPE.FALSE;
			character.ChangeEmoIcon((uint)EmoState.KYOHATULI);
		}
		else
		{
			controller.user_answer_type = (int)ANSWER_TYPE.TIME_OVER;
			character.ChangeEmoIcon((uint)EmoState.SAD);
			ObjLeftTime.SetText("00.00");
		}
		SoundManager.Instance.PlaySE((uint)SE_NUM.WRONG_SE);
		character.ChangeFace(false,(int)FaceState.SAD);
		controller.is_perfect = false;
		controller.is_succes = false;
	}

	/// <summary>
	/// UpdateHistoryIcon runs in Result before this increment, so it marks the quiz just answered.
	/// The skill effect lasts only until the next quiz.
	/// </summary>
	private void UpdateNextQuiz()
	{
		controller.crt_quiz_num ++;
		if(controller.GetSelectionCategory() == 1)
		{
			two_quiz = controller.GetTwoSelectQuizByIndex(controller.crt_quiz_num);
		}
		else if (controller.GetSelectionCategory() == 2)
		{
			FourSelector.InitAnimationFrame();
			four_quiz = controller.GetFourSelectQuizByIndex(controller.crt_quiz_num);
		}
		ObjQuizText.SetText(string.Empty);
		ObjQuizText.InitTextCursol();

		skill.SetActive(false);
		ssaSkillBgEffect.SetEnable(false);
		gObjQuizNumber[controller.crt_quiz_num-1].GetComponent<Renderer>().enabled = false;
		gObjQuizNumber[controller.crt_quiz_num].GetComponent<Renderer>().enabled = true;
	}

	private void UpdateHistoryIcon()
	{
		ResourcesCommon.RootDir = "NotAssetBundle/";
		if(controller.is_succes)
		{
			gObjHistoryIcon[controller.crt_quiz_num].GetComponent<SpriteRenderer>().sprite = ResourcesCommon.LoadSprite("Scene/QuizGame/maru_icon");
		}
		else
		{
			gObjHistoryIcon[controller.crt_quiz_num].GetComponent<SpriteRenderer>().sprite = ResourcesCommon.LoadSprite("Scene/QuizGame/batu_icon");
		}
	}

	/// <summary>
	/// "maru" is correct when answer is true and "batu" when it is false. Any other name except the
	/// skill icon, "time_over" included, is a failure.
	/// </summary>
	private void CheckTwoSelect()
	{
		string r = user_sel_info.GetSellectedObjectName();
		string t = "maru";
		string f = "batu";
		if(r == t && two_quiz.answer){Succes();}
		else if(r == f && !two_quiz.answer){Succes();}
		else if(r != "sukiru_ok"){Failed();}
	}

	private void CheckFourSelect()
	{
		string r = user_sel_info.GetSellectedObjectName();
		// Correct only when the chosen object's name equals answer_num as text. "time_over" fails
		// here.
		if(r == four_quiz.answer_num.ToString()){Succes();}
		else if(r != "null" && r != "sukiru_ok"){Failed();}
	}

	/// <summary>
	/// The dialog opens only while the skill is still unused. Its text and callbacks are reset
	/// because the retire dialog shares the same object.
	/// </summary>
	private void CheckTouchSkillIcon()
	{
		string ret = Common2D.GetTouchObjectName();
		if(Input.GetMouseButtonUp(0))
		{
			if(ret == "sukiru_ok" || ret == "character_touch_object")
			{

				if(skill.CanActive())
				{
					SoundManager.Instance.PlaySE((uint)SE_NUM.WINDOW_SE);
					dialog.SetEnable(true);
					dialog.SetText("スキルを使用しますか？");
					dialog.SetFunc(UseSkill,NoUseSkill);
				}
			}
		}
	}

	/// <summary>
	/// Retire reuses the skill dialog with NoUseSkill as its cancel action, which only closes it.
	/// </summary>
	private void CheckTouchRetireIcon()
	{
		string ret = Common2D.GetTouchObjectName();
		if(Input.GetMouseButtonUp(0))
		{
			if(ret == "ritaia")
			{
				SoundManager.Instance.PlaySE((uint)SE_NUM.WINDOW_SE);
				dialog.SetEnable(true);
				dialog.SetText("リタイアしますか？\n※記録は破棄されます");
				dialog.SetFunc(Retire,NoUseSkill);
			}
		}
	}

	/// <summary>
	/// Also drives the timer at 60 frames per second. WideTime1 slows it to 20 only on ticks where
	/// GetCurrentTime() is a multiple of 3, and WideTime2 stops it entirely while active.
	/// </summary>
	private void UpdateQuizText()
	{
		string text = string.Empty;
		if(controller.GetSelectionCategory() == 1)
		{
			text = two_quiz.quiz_text;
		}
		else if(controller.GetSelectionCategory() == 2)
		{
			text = four_quiz.quiz_text;
		}

		ObjQuizText.UpdateTextCursol(text);

		if(!skill.IsActive())
		{
			controller.limit_timer += Time.deltaTime * 60.0f;
		}
		else if(skill.effect_type == (int)SkillType.WideTime1 && skill.GetCurrentTime() % 3 == 0)
		{
			controller.limit_timer += Time.deltaTime * 20.0f;
		}
		else if(skill.effect_type != (int)SkillType.WideTime2)
		{
			controller.limit_timer += Time.deltaTime * 60.0f;
		}
	}

	/// <summary>
	/// Marks the skill used and active, starts its effects, then applies it through SkillAction.
	/// </summary>
	private void UseSkill()
	{
		SoundManager.Instance.PlaySE((uint)SE_NUM.EQUIP_SE);
		skill.SetActive(true);
		skill.SetCanActive(false);
		dialog.SetEnable(false);
		PlaySsaAnimation(ssaSkillEffect,true);
		ssaSkillBgEffect.SetEnable(true);
		character.InitSkillEffect();
		SkillAction(skill.effect_type);
		skill_stone_anim.Pause();
		skill_stone_anim.SetEnable(false);
	}

	private void NoUseSkill()
	{
		dialog.SetEnable(false);
	}

	private void Retire()
	{
		ChangeScene("QuizSelect");
	}

	private void ButtomPressResponse()
	{
		if(FourSelector.CheckTouchButton())
		{
			SoundManager.Instance.PlaySE((uint)SE_NUM.BOTTON_SE);
		}
		if(TwoSelector.CheckTouchButton())
		{
			SoundManager.Instance.PlaySE((uint)SE_NUM.BOTTON_SE);
		}
	}

	/// <summary>
	/// The delete skills disable choice buttons picked by the quiz and get back their positions for
	/// flash effects. Other skills leave the list empty, so no flashes are made.
	/// </summary>
	private void SkillAction(uint skill_id)
	{
		List<Vector3> positionList = new List<Vector3>();
		switch(skill_id)
		{
			case (int)SkillType.WideTime1:
				break;	
			case (int)SkillType.WideTime2:
				break;	
			case (int)SkillType.DeleteSelector:
				if(controller.quiz_sel_category == 1)
				{
					uint[] dif = {two_quiz.GetDifferent()};
					positionList = TwoSelector.SetActiveByIndex(dif,false);
				}
				else
				{
					uint[] dif =four_quiz.GetDifferentNumber(1);
					positionList = FourSelector.SetActiveByIndex(dif,false);
				}
				break;
			case (int)SkillType.DeleteBadSelector:
				if(controller.quiz_sel_category == 1)
				{
					uint[] dif = {two_quiz.GetDifferent()};
					positionList = TwoSelector.SetActiveByIndex(dif,false);
				}
				else
				{
					uint[] dif =four_quiz.GetDifferentNumber(2);
					positionList = FourSelector.SetActiveByIndex(dif,false);
				}
				break;
			// Swaps in the quiz at index 5, beyond the indices 0 to 4 reached by crt_quiz_num, and
			// restarts the WAIT state with a full timer.
			case (int)SkillType.ResetQuiz:
				if(controller.quiz_sel_category == 1)
				{
					two_quiz = controller.GetTwoSelectQuizByIndex(5);
					ObjQuizText.SetText(two_quiz.quiz_text);
				}
				else
				{
					four_quiz = controller.GetFourSelectQuizByIndex(5);
					FourSelector.SetText(four_quiz.quiz_sel_text);
				}
				ObjQuizText.InitTextCursol();
				ObjQuizText.SetText(string.Empty);
				timerBar.SetColor(Color.white);
				controller.limit_timer = 0.0f;
				controller.crt_sceane = (int)SCENE.WAIT;
				break;
			// Resetting limit_timer to zero gives back the full time limit.
			case (int)SkillType.BigTimer:
				timerBar.UpdateAnimation(1.0f,0.5f);
				controller.limit_timer = 0.0f;
				break;
		}
		DeleteSelectorSkillAction(positionList);
	}

	private void  DeleteSelectorSkillAction(List<Vector3> targetPositionList)
	{
		foreach(Vector3 pos in targetPositionList)
		{
			CreateSsaAnimation("menu_02_flash_anime_1_ssa",pos,true,1);
		}
	}

	/// <summary>
	/// Signature of every state handler stored in scene.
	/// </summary>
	public delegate void ActiveScene();
	public enum SCENE { WAIT, SELECTING, RESULT, RESULT_EFFECTING, TOTAL_RESULT, }
}
