/*
 * Collects game-wide constants: scene name lists, screen size, character limits, quiz scoring
 * values, and enums for screens, sound clips, difficulty conditions, skills and icons. Several
 * values tie into other classes: MAX_CHARACTER sizes ConfigData's character arrays, the
 * QUIZ_SELECT_CONDITION count matches its unlock array, and SKILL_ID numbering matches
 * QuizGameDefine's skill constants and SkillMsg's lookups.
 */
using UnityEngine;

/// <summary>
/// ゲーム全体で使う定数定義をまとめたクラス
/// </summary>
public class GameDefine
{
	/// <summary>
	/// シーン名リスト
	/// </summary>
	public static readonly string[] SCENE_LIST = new string[]
	{
		"DebugScene",
		"TestScene",
		"QuizGameScene",
	};
	
	/// <summary>
	/// 画面ID
	/// </summary>
	public enum QUIZ_GAME_SCEANE : byte
	{
		/// <summary>
		/// Backed by byte; values run from WAIT at 0 to REPLAY at 5, with NUM at 6 as the count.
		/// </summary>
		WAIT,
		SELECTING,
		RESULT,
	    RESULT_SUCCESS,	
		TOTAL_RESULT,
		REPLAY,
		NUM,
	}

	/// <summary>
	/// ゲーム上の画面サイズ（比）
	/// </summary>
	public const float SCREEN_ASPECT_W = 2.0f;  // w:2, h:3 の比

	public const float SCREEN_ASPECT_H = 3.0f;  // w:2, h:3 の比

	/// <summary>
	/// ゲーム上の画面ピクセルサイズ
	/// </summary>
    public const uint DEFAULT_SCREEN_PIX_W = 640;

    /// <summary>
    /// 640 by 960 keeps the 2:3 ratio above: 640 / 2 = 320 = 960 / 3.
    /// </summary>
    public const uint DEFAULT_SCREEN_PIX_H = 960;

    /// <summary>
    /// リソースのルート
    /// </summary>
    public const string RESOURCE_ROOT = "Friends_ja/";


    /// <summary>
    /// 各レイヤーのID
    /// </summary>
    public const int LAYER_ID_GUI = 8;  // Editorの、Edit＞ProjectSettings＞Tagsで設定

	/// <summary>
	/// 名前、グラフィック、ヘルプで使用
	/// </summary>
	public const uint DEFAULT_CHARACTER_ID = 1;
	/// <summary>
	/// SaveDataSlot.SetDefaultData gives each new slot this name together with
	/// DEFAULT_CHARACTER_ID.
	/// </summary>
	public const string DEFAULT_CHARACTER_NAME = "マリン";
	public const uint MAX_CHARACTER = 17;
	public const uint MAX_CHARACTER_ROUTE = 4;
	public const int MAX_CHARACTER_NAME_LENGTH = 7;
	
		
	/// <summary>
	/// フェードにかける時間
	/// </summary>
	public const float FADE_TIME = 1.0f;


	public static string[] HOME_TRANSITION_LIST = new string[]
	{
		SCENE.QuizSelect.ToString(),
		SCENE.Status.ToString(),
		SCENE.Gallery.ToString(),
		SCENE.Help.ToString(),
	};

	public static string[] WHITE_FADE_SCENE_LIST = new string[]
	{
		SCENE.QuizSelect.ToString(),
		SCENE.QuizGame.ToString(),
		SCENE.QuizResult.ToString(),
		SCENE.QuizResult.ToString(),
	};

	public static string[] NOT_FADE_SCENE_LIST = new string[]
	{
		SCENE.Loading.ToString(),
	};

	public static string[] NOTHING_SCENE_LIST = new string[]
	{
		string.Empty,
	};
	
	public static string[] SP_SCENE_SET_LIST = new string[]
	{
		"Home QuizSelect",

	};

	public static string[] TUTORIAL_SCENE_LIST = new string[]
	{
		SCENE.Home.ToString(),
		SCENE.QuizSelect.ToString(),
		SCENE.QuizGame.ToString(),
		SCENE.QuizResult.ToString(),
	};
	

    /// <summary>
    /// 1秒間のフレーム数
    /// </summary>
    public const uint FRM_PER_SEC = 60u;

    /// <summary>
    /// フレーム単位の値を秒に変換
    /// </summary>
    /// <param name="frame">フレーム単位の値</param>
    public static float FrameToSecond(float frame)
    {
        // Divides by 60, so 90 frames give 1.5 seconds.
        return frame / FRM_PER_SEC;
    }
    
    /// <summary>
    /// 秒単位の値をフレームに変換
    /// </summary>
    /// <param name="sec">秒単位の値</param>
    public static uint SecondToFrame(uint sec)
    {
        // Unsigned multiply: 3 seconds give 180 frames, while above 71582788 seconds the product
        // exceeds uint.MaxValue and wraps in the default unchecked context.
        return sec * FRM_PER_SEC;
    }


    /// <summary>
    /// 音データのクリップインデックス
    /// </summary>
    public enum CLIP_INDEX : uint
    {
        /// <summary>
        /// Values count up from 0, so NUM comes out as 31, the number of clips.
        /// </summary>
        SE_ANSWER_1 = 0,
        SE_BONUS,
        SE_CANCEL,
        SE_DIALOG,
        SE_EXP,
        SE_EXPG,
        SE_FAILURE,
        SE_LVUP,
        SE_MGET,
        SE_MGROW,
        SE_PASS,
        SE_PERFECT,
        SE_QSSTART,
        SE_RIGHT,
        SE_SKILL,
        SE_START,
        SE_TIME,
        SE_TOUCH,
        SE_TTOP,
        SE_WRONG,
        BGM_HOME,
        BGM_GAME,
        BGM_TITLE,
		SE_SIORI,
		SE_JTOUCH,
		SE_HTOQ,
		SE_OTOUCH,
		SE_QDECI,
		SE_RTOGROW,
		SE_STAMP,
		SE_IMPACT_0,
        NUM,        // この値は必ず最後に！！
    }





	public enum QUIZ_SELECT_CONDITION : uint {
		/// <summary>
		/// START to HARD_4 are 0 to 4 and NUM is 5, matching ConfigData's five unlock flags and the
		/// condition it stores and only raises.
		/// </summary>
		START = 0,
		EASY_4,
		NORMAL_2,
		NORMAL_4_HARD_2,
		HARD_4,
		NUM,
	}


	/// <summary>
	/// 履歴アイコンの番号。
	/// </summary>
	public enum HISTORY_ICON_ID : uint
	{
		STILL = 0,
		SUCCESS,
		FAILED,


	}

	public const uint MAX_HISTORY_ICON = 5;
	/// <summary>
	/// スキルの番号。
	/// </summary>
	public enum SKILL_ID : uint
	{
		/// <summary>
		/// Starts at 1, so TIME_CURE_1 is 6; SkillMsg subtracts one to reach its zero-based keys.
		/// </summary>
		TIME_1	= 1,
		TIME_2,
		SUB_SELECT_1,
		SUB_SELECT_2,
		SKIP_1,
		TIME_CURE_1,

	}

	/// <summary>
	/// 選択数。
	/// </summary>
	public const uint MAX_QUIZ_NUM = 20;
	public const byte ONE_PLAY_QUIZ_NUM = 5;

	public const uint LOWEST_POINT = 12;
	public const uint TIME_BONUS_POINT = 8;
	public const uint FULL_POINT_SECOND = 5;

	public const float FOUR_SELECTOR_INIT_POS_X = 6.5f;

	public const float FULL_POINT = 100.0f;

	public const uint CHARA_EMO_NUM = 6;

	public enum EMO_ICON_ID : uint
	{
		TIME_OVER = 0,
		SHOCK,
		CLEAR,
		SUCCESS,
		PERFECT,
		FAILED,
		NONE,
		NUM,

	}
	
	/// <summary>
	/// Scene変更の変更遷移先のID
	/// </summary>
	public enum SP_SCENE_CHANGE_ID : int
	{
		/// <summary>
		/// NO_MATCH is -1, so HOME_TO_QUIZ_SELECT is 0 and NUM is 1, the position and count of
		/// SP_SCENE_SET_LIST's single entry.
		/// </summary>
		NO_MATCH = -1,
		HOME_TO_QUIZ_SELECT,
		NUM,
		
	}

	
}
