/*
 * Provides quiz-game constants and per-difficulty tables, where difficulty 0 to 2 picks a column:
 * time limit, cursor speed and clear points.
 */
using UnityEngine;


/// <summary>
/// クイズGame画面の定数定義をまとめたクラス
/// </summary>
public class QuizGameDefine
{

	public static string RESOURCE_PATH = "Scene/QuizGame/";

	public static uint[] difficult_limit_time_tbl = new uint[] {	20, 	15,     10};
	public static uint[] cursol_spd_tbl = new uint[] {				16, 	32,    48};
	public static uint[,] clear_point_tbl = new uint[,] {
		{       65, 	75,     80},
		{       40, 	50,     60},
		};
	public const uint NewLineLength = 15u;

	public const uint QuizTextMaxRecord = 6u;
	public const uint QuizTextMaxLength = 90u;

	public const uint SelectorMaxLength = 15u;

	public const uint QUIZ_NUM_MAX = 5u;
	public const uint TWO_SELECT_NUM = 2u;
	public const uint FOUR_SELECT_NUM = 4u;

	// スキルの効果番号（SkillType、GameDefine.SKILL_IDと同じ）
	public const uint SKILL_1_TIME_SCALE = 1u;
	public const uint SKILL_2_TIME_SCALE = 2u;
	public const uint SKILL_3_SELECT_CUT = 3u;
	public const uint SKILL_4_SELECT_CUT = 4u;
	public const uint SKILL_5_RE_QUIZ = 5u;
	public const uint SKILL_6_FEV = 6u;
	
	public static uint GetLimitTimeByDifficult(uint difficult){
		// Difficulty 1 gives 15; a difficulty above 2 throws IndexOutOfRangeException.
		return difficult_limit_time_tbl[difficult];
	}

	public static uint GetCursolSpeedByDifficult(uint difficult){
		return cursol_spd_tbl[difficult];
	}

	public static uint GetClearPointByDifficult(int quiz_type, int difficult){
		// Rows are chosen by quiz_type minus one, so only quiz_type 1 or 2 index a row:
		// GetClearPointByDifficult(2, 1) returns 50.
		return clear_point_tbl[quiz_type-1, difficult];
	}


}
