/*
 * Shared enums and byte constants for scene scripts. Most values come from GameDefine.CLIP_INDEX
 * or EMO_ICON_ID, so a cast to uint gives a sound clip index or icon number directly. Several
 * enums name the same GameDefine entries under different names for different scenes.
 */
using UnityEngine;

// シーンスクリプトで使う列挙・定数

/// <summary>
/// シーン名（ToString()でApplication.LoadLevelに渡す名前になる）
/// </summary>
public enum SCENE
{
	/// <summary>
	/// The member name is what gets loaded, so each name must match its scene exactly, and renaming
	/// one breaks the load.
	/// </summary>
	Loading,
	Home,
	QuizSelect,
	QuizGame,
	QuizResult,
	Status,
	Gallery,
	Help,
}

/// <summary>
/// TutorialQuizGameのシーン番号（scene[]の添字、QuizGameController.crt_sceaneの値。++で次に進むので順番どおり）
/// </summary>
public enum ACTIVE_SCENE : uint
{
	/// <summary>
	/// Values run from 0 in order because ++ moves to the next state, so inserting a member shifts
	/// every later step.
	/// </summary>
	WAIT = 0,
	SELECTING,
	RESULT,
	RESULT_EFFCT,
	TOTAL_RESULT,
}

/// <summary>
/// QuizGameの効果音・BGM（SoundManager.clip_name_listの添字）
/// </summary>
public enum SE_NUM : uint
{
	/// <summary>
	/// SE_NUM and SE_LIST share clip indexes; FAILED_SE and RESULT_FAILD both map to SE_FAILURE.
	/// </summary>
	BOTTON_SE		= (uint)GameDefine.CLIP_INDEX.SE_ANSWER_1,
	WINDOW_SE		= (uint)GameDefine.CLIP_INDEX.SE_DIALOG,
	FAILED_SE		= (uint)GameDefine.CLIP_INDEX.SE_FAILURE,
	CLEAR_SE		= (uint)GameDefine.CLIP_INDEX.SE_PASS,
	SKIN_SE			= (uint)GameDefine.CLIP_INDEX.SE_PERFECT,
	NEXT_QUIZ_SE	= (uint)GameDefine.CLIP_INDEX.SE_QSSTART,
	RIGHT_SE		= (uint)GameDefine.CLIP_INDEX.SE_RIGHT,
	EQUIP_SE		= (uint)GameDefine.CLIP_INDEX.SE_SKILL,
	WRONG_SE		= (uint)GameDefine.CLIP_INDEX.SE_WRONG,
	BGM_GAME		= (uint)GameDefine.CLIP_INDEX.BGM_GAME,
}

/// <summary>
/// TutorialQuizGameの効果音（SoundManager.clip_name_listの添字）
/// </summary>
public enum SE_LIST : uint
{
	RESULT_FAILD	= (uint)GameDefine.CLIP_INDEX.SE_FAILURE,
	RESULT_SUCCESS	= (uint)GameDefine.CLIP_INDEX.SE_PASS,
	RESULT			= (uint)GameDefine.CLIP_INDEX.SE_PERFECT,
	SELECT_IN		= (uint)GameDefine.CLIP_INDEX.SE_QSSTART,
	ANSWER_RIGHT	= (uint)GameDefine.CLIP_INDEX.SE_RIGHT,
	SKILL			= (uint)GameDefine.CLIP_INDEX.SE_SKILL,
	BUTTON			= (uint)GameDefine.CLIP_INDEX.SE_TOUCH,
	ANSWER_WRONG	= (uint)GameDefine.CLIP_INDEX.SE_WRONG,
}

/// <summary>
/// BGM（SoundManager.clip_name_listの添字）
/// </summary>
public enum BGM_LIST : uint
{
	NORMAL4			= (uint)GameDefine.CLIP_INDEX.BGM_GAME,
}

/// <summary>
/// 表情（CharacterFaceControllerの顔オブジェクトbu_0Nの番号）
/// </summary>
public enum FaceState
{
	/// <summary>
	/// NORMAL is 0 and each member adds one, so the value is the face object's number.
	/// </summary>
	NORMAL = 0,
	WARAI,
	SAD,
	FAST,
}

/// <summary>
/// QuizGameのエモーションアイコン（GameDefine.EMO_ICON_ID、Character.ChangeEmoIconの番号）
/// </summary>
public enum EmoState : uint
{
	/// <summary>
	/// These five values equal those of CharacterEmoIcon, so casts between the two agree.
	/// </summary>
	KYOHATULI	= (uint)GameDefine.EMO_ICON_ID.SHOCK,
	HAPPY		= (uint)GameDefine.EMO_ICON_ID.CLEAR,
	WADAI		= (uint)GameDefine.EMO_ICON_ID.SUCCESS,
	SAD			= (uint)GameDefine.EMO_ICON_ID.FAILED,
	NONE		= (uint)GameDefine.EMO_ICON_ID.NONE,
}

/// <summary>
/// TutorialQuizGameのエモーションアイコン（EmoStateと同じ番号）
/// </summary>
public enum CharacterEmoIcon : uint
{
	EMO_ICON_MISS	= (uint)GameDefine.EMO_ICON_ID.SHOCK,
	EMO_ICON_HAPPY	= (uint)GameDefine.EMO_ICON_ID.CLEAR,
	EMO_ICON_HIT	= (uint)GameDefine.EMO_ICON_ID.SUCCESS,
	EMO_ICON_FAIL	= (uint)GameDefine.EMO_ICON_ID.FAILED,
	EMO_ICON_NONE	= (uint)GameDefine.EMO_ICON_ID.NONE,
}

/// <summary>
/// Characterのエモーションアイコン。Maxは画像の数（icon_00～icon_05）、Noneは非表示
/// </summary>
public enum EmotionTypes : uint
{
	None	= (uint)GameDefine.EMO_ICON_ID.NONE,
	/// <summary>
	/// Max is a count of images rather than an icon, taken from GameDefine.CHARA_EMO_NUM.
	/// </summary>
	Max		= GameDefine.CHARA_EMO_NUM,
}

/// <summary>
/// QuizGameの解答結果（ssaResultAnimationの添字）
/// </summary>
public enum ANSWER_TYPE
{
	/// <summary>
	/// TRUE is 0, FALSE 1 and TIME_OVER 2, matching the animation array order.
	/// </summary>
	TRUE = 0,
	FALSE,
	TIME_OVER,
}

/// <summary>
/// クイズ選択カテゴリ（byteのQuizGameController.quiz_sel_categoryと比べるのでbyte定数）
/// </summary>
public static class QUIZ_SELCTEGORY
{
	/// <summary>
	/// These are byte constants rather than an enum so they compare with byte fields without casts.
	/// </summary>
	public const byte OK_NG			= 1;
	public const byte SELECT_FOUR	= 2;
}

/// <summary>
/// 解答の判定（byteのQuizGameController.user_answer_typeに入れるのでbyte定数）。NONEは判定の数
/// </summary>
public static class QUIZ_JUDGE
{
	public const byte SUCCESS	= 0;
	public const byte ERROR		= 1;
	public const byte TIMEOUT	= 2;
	/// <summary>
	/// NONE equals the count of the three judgments above, so it doubles as "no judgment".
	/// </summary>
	public const byte NONE		= 3;
}
