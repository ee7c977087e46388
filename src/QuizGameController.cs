/*
 * Runs the state of one quiz round. It reads the two-choice or four-choice question CSV for the
 * chosen category and shuffles it, then holds the timer, points, question count and scene counters
 * that the game scene updates. The constructor takes the selection, derives the time limit and
 * clear point from the difficulty, and loads the question set. ReplayInit switches to the other
 * question type and resets the counters. SetResultInfo turns the final points into a
 * QuizResultInfo and publishes it on GameController for the result scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class QuizGameController:ControllerBase
{
	//制限時間
	public float limit_time;

	//タイム用のタイマー
	public float limit_timer;

	//クリアポイント
	public float clear_point;

	//現在のポイント
	public float crt_point;

	//最高ポイント
	public float max_point;

	//成功フラグ
	public bool is_succes;

	//ユーザーの解答タイプ
	private enum USER_ANSWER_TYPE:uint
	{
		SUCCESS = 0,
		FAIL,
		TIME_OVER,
		NUM,
	}
	/// <summary>
	/// Holds a USER_ANSWER_TYPE value cast to byte.
	/// </summary>
	public byte user_answer_type;

	//パーフェクトフラグ
	public bool is_perfect;

	//クイズカテゴリー
	private enum QUIZ_SEL_CATEGORY :byte
	{
		/// <summary>
		/// These values are compared with CategorySelectInfo.GetQuizSelCategory; the constructor
		/// treats any other value as four-choice.
		/// </summary>
		TWO_SELECT = 1,

		FOUR_SELECT = 2,

		NUM,
	}

	//クイズの最大数
	public byte max_quiz_num;

	//現在のクイズの数
	public byte crt_quiz_num;

	//クイズ選択カテゴリ
	public byte quiz_sel_category;

	//結果出力用の時間
	public float res_wait_cnt;

	//現在のシーン
	public byte crt_sceane;

	//シーン初期化フラグ
	public bool sceane_init_flg;

	//問題数分ループしてセットされているか
	public QuizGroup quiz_group;

	//クイズ
	public QuizObject[] quiz;

	//問題のリストから選ばれた10問
	public QuizObject[] m_quiz;

	public List<TwoSelectQuiz> two_quiz_list;

	public List<FourSelectQuiz> four_quiz_list;

	//クイズの配列
	public TwoSelectQuiz[] two_sel_quiz;

	//クイズの配列
	public FourSelectQuiz[] four_sel_quiz;

	//クイズ選択情報
	public CategorySelectInfo select_info;

	//アドベンチャー＞ゲーム用クイズ結果情報
	public QuizResultInfo result_info;

	// Constructor
	public QuizGameController( CategorySelectInfo select_info ) {
		// limit_timer starts at zero; limit_time is in frames, because it goes through
		// SecondToFrame.
		limit_timer	= 0.0f;

		//クイズ選択情報
		this.select_info = select_info;

		//結果情報
		result_info	 = new QuizResultInfo();

		//クイズ数
		max_quiz_num = 6;

		//クイズのカウント
		crt_quiz_num = 0;

		//画面のフラグ
		sceane_init_flg = false;

		// Result flags start false and are only ever set to true in SetResultInfo; ReplayInit starts a new result.
		is_succes	 = false;
		user_answer_type = (byte)USER_ANSWER_TYPE.SUCCESS;
		
		//制限時間
		limit_time   = GameDefine.SecondToFrame( QuizGameDefine.GetLimitTimeByDifficult( (uint)this.select_info.GetDifficult() ));

		//所得ポイント
		crt_point    = 0;

		//最大ポイント
		max_point 	 = 100.0f;

		//クイズ選択カテゴリ、難易度をセットする
		clear_point  = QuizGameDefine.GetClearPointByDifficult( this.select_info.GetQuizSelCategory(), this.select_info.GetDifficult());

		//結果出力までの時間
		res_wait_cnt = 0;

		//出題シーン
		crt_sceane = 0;

		//全問正解かどうか
		is_perfect = true;

		//クイズ選択カテゴリ
		quiz_sel_category = (byte)this.select_info.GetQuizSelCategory();

		//配列の初期化
		two_sel_quiz = new TwoSelectQuiz[max_quiz_num];
		// Both arrays are replaced by the shuffle calls below, so their length of max_quiz_num
		// does not limit how many questions are held.
		four_sel_quiz = new FourSelectQuiz[max_quiz_num];

		// Only the list for the chosen type is loaded and shuffled; the other list stays null and
		// its array keeps its null entries.
		switch( quiz_sel_category ){

			case (byte)QUIZ_SEL_CATEGORY.TWO_SELECT:
				//マスタ情報の初期化
				InitMasterTwoSelectQuiz();
				//ランダム値を設定する
				RandomSettingTwoSelect();
				break;

			case (byte)QUIZ_SEL_CATEGORY.FOUR_SELECT:
				//マスタ情報の初期化
				InitMasterFourSelectQuiz();
				//ランダム値を設定する
				RandomSettingFourSelect();
				break;

			default:
				//四択で問題を補完する
				InitMasterFourSelectQuiz();
				RandomSettingFourSelect();
				break;
		}

		return;
	}

	//共通用の初期化情報
	public void ReplayInit(){
		max_quiz_num	 = 5;
		crt_quiz_num	 = 0;
		limit_timer		 = 0.0f;
		res_wait_cnt	 = 0;
		crt_sceane		 = 0;
		crt_point		 = 0;
		is_perfect		 = true;
		result_info		 = new QuizResultInfo();

		//クイズ選択を変更する
		if( select_info.GetQuizSelCategory() == (byte)QUIZ_SEL_CATEGORY.TWO_SELECT){
			select_info.SetQuizSelCategory( (byte)QUIZ_SEL_CATEGORY.FOUR_SELECT);
			quiz_sel_category = (byte)QUIZ_SEL_CATEGORY.FOUR_SELECT;
			InitMasterFourSelectQuiz();
		} else {
			select_info.SetQuizSelCategory( (byte)QUIZ_SEL_CATEGORY.TWO_SELECT);
			quiz_sel_category = (byte)QUIZ_SEL_CATEGORY.TWO_SELECT;
			InitMasterTwoSelectQuiz();
		}

		//ランダム値を設定する
		RandomSettingTwoSelect();
		RandomSettingFourSelect();

		return;
	}

	//マスタ情報の初期化
	private void InitMasterTwoSelectQuiz(){
		// The selection's category is 1-based but the file suffix is 0-based, so category 1 reads
		// Quiz/Two/QuizMaster_0.
		two_quiz_list = ReadTwoQuizMasterFile( this.select_info.GetQuizCategory() - 1);
		return;
	}

	//マスタ情報の初期化
	private void InitMasterFourSelectQuiz(){
		four_quiz_list = ReadFourQuizMasterFile( this.select_info.GetQuizCategory() - 1);
		return;
	}

	//FourSelect-マスタCSV読み込み(CSV→QuizMaster)
	private List<FourSelectQuiz> ReadFourQuizMasterFile( int category_num ){
		
		int i;
		
		//マスタファイルパス
		string file_path = "Quiz/Four/QuizMaster_" + category_num;
		
		//masterデータCSV読み込み（必ずコンストラクタ内で）
		//resourceのパス
		ResourcesCommon.RootDir = "NotAssetBundle/";
		// RootDir is a static setting, so it is set right before each load rather than assumed.
		TextAsset quiz_file = ResourcesCommon.LoadTextAsset( file_path);

		List<string[]> datas = Common.GetCSVFormatData( quiz_file );

		//クイズ形式：四択
		List<FourSelectQuiz> quizes = new List<FourSelectQuiz>();
		
		for( i = 0; i < datas.Count; i ++ ){
			string[] data = datas[i];
			// Each row holds the question text, a byte in column 1, then four answer texts; a row
			// with fewer than six columns throws here.
			string[] answer_msgs = new string[]{data[2], data[3], data[4], data[5]};

			//文字数がオーバーしている
			if( data[0].Length >= 90 ){
				// Questions of 90 or more characters are dropped, while 89 is kept; this runs
				// before column 1 is parsed, so a dropped row's column 1 is never checked.
				continue;
			}

			//文字列の長さを確認する
			if( Common.CheckLengthStrings( answer_msgs, 15 ) ){
				// A row is also dropped when CheckLengthStrings returns true for its four answers
				// with a limit of 15.
				continue;
			}

			FourSelectQuiz four_quiz = new FourSelectQuiz();

			//初期化する
			four_quiz.Init( 0, data[0], byte.Parse(data[1]), data[2], data[3], data[4], data[5] );
			
			// byte.Parse above throws on a non-numeric column 1, which stops the whole load rather
			// than skipping the row.
			quizes.Add(four_quiz);
		}
		
		return quizes;
	}

	//二択クイズのマスター情報を読み込む
	private List<TwoSelectQuiz> ReadTwoQuizMasterFile(int category_num)
	{
		int i;

		//二択クイズのマスター情報ファイル
		string file_path = "Quiz/Two/QuizMaster_" + category_num;
		
		//masterデータCSV読み込み（必ずコンストラクタ内で）
		//resourceのパス
		ResourcesCommon.RootDir = "NotAssetBundle/";
		TextAsset quiz_file = ResourcesCommon.LoadTextAsset( file_path);

		List<string[]> datas = Common.GetCSVFormatData( quiz_file );

		List<TwoSelectQuiz> quizes = new List<TwoSelectQuiz>();
		
		for (i = 0; i < datas.Count; i++) {

			bool is_quiz_ans	    = false;
			string[] data 		    = datas[i];
			TwoSelectQuiz two_quiz  = new TwoSelectQuiz();

			//文字数がオーバーしている
			if( data[0].Length >= 90 ){
				continue;
			}

			// ○のクイズなのか判定する。
			if(data[1] == "○") 
			{
				// Only the exact string ○ gives true; any other text in column 1, including blanks
				// or extra spaces, gives false. Rows here need only two columns.
				is_quiz_ans = true;
			} else {
				is_quiz_ans = false;
			}

			//リストに追加する
			two_quiz.Init( 0, data[0], is_quiz_ans);

			// 質問の文章をリストに追加
			quizes.Add(two_quiz);
		}
		
		return quizes;
	}
		
	//二択用
	public TwoSelectQuiz GetTwoSelectQuizByIndex(uint index){
		return two_sel_quiz[index];
	}

	//四択用
	public FourSelectQuiz GetFourSelectQuizByIndex(uint index){
		Debug.Log(four_sel_quiz[index]);
		// index is not checked; past the end of the shuffled array it throws.
		return four_sel_quiz[index];
	}

	//二択用ランダム設定
	public void RandomSettingTwoSelect(){

		// The array created here is replaced at once by the shuffle. The result holds the whole
		// list in random order, not max_quiz_num entries, because each item is ordered by a fresh
		// Guid.
		TwoSelectQuiz[] random_quiz = new TwoSelectQuiz[max_quiz_num];

		//リストからランダムで選択
		random_quiz = two_quiz_list.OrderBy(i => System.Guid.NewGuid()).ToArray();

		//ランダムで選ばれた配列を設定
		two_sel_quiz	= random_quiz;
		
		return;
	}

	//四択用ランダム設定
	public void RandomSettingFourSelect(){

		// Same shuffle as the two-choice version; four_quiz_list must be loaded first, or OrderBy
		// throws on null.
		FourSelectQuiz[] random_quiz = new FourSelectQuiz[max_quiz_num];
		
		//リストからランダムで選択
		random_quiz = four_quiz_list.OrderBy(i => System.Guid.NewGuid()).ToArray();
		
		//ランダムで選ばれた配列を設定
		four_sel_quiz	= random_quiz;
		
		return;
	}

	//選択した難易度のセット
	public void SetSelectionCategory(byte quiz_sel_category){
		// Sets only this controller's field; select_info is left unchanged.
		this.quiz_sel_category = quiz_sel_category;
		return;
	}
	
	//選択した難易度のゲット
	public byte GetSelectionCategory(){	
		return quiz_sel_category;
	}

	//ゲーム修了メソッド
	public bool IsGameEnd(){

		//クイズの所定の個数になったかどうか
		if( ( crt_quiz_num + 1 ) == 5 ){
			// With zero-based counting this is true when crt_quiz_num is 4, the fifth question;
			// max_quiz_num is not consulted.
			return true;
		}
		
		return false;
	}

	//ゲーム結果情報をセットする
	public void SetResultInfo( Skill skill  ){

		//クイズ選択情報
		result_info.point = crt_point;

		//クリア判定
		if( crt_point >= clear_point){
			// crt_point equal to clear_point counts as a clear.
			result_info.is_success = true;
		}

		//パーフェクトかどうか
		if( crt_point >= max_point){
			// The result's is_perfect comes from points reaching max_point (100). It is separate
			// from this controller's all-correct is_perfect field, which sets is_full_success
			// below.
			result_info.is_perfect = true;
		}

		//スキル使用判定
		if( skill.CanActive() ){
			// is_unused_skill follows skill.CanActive() at the moment this runs, so it must be
			// called before the skill state changes.
			result_info.is_unused_skill = true;
		}

		//全問正解判定
		if( is_perfect ){
			result_info.is_full_success = true;
		}

		//クイズ結果情報をゲームコントローラにセットする
		GameController.result_info = result_info;
	}
}
