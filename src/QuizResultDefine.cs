/*
 * Holds result-screen bonus ratios and a difficulty bonus table.
 */
using UnityEngine;

/// <summary>
/// クイズResult画面の定数定義をまとめたクラス
/// </summary>
public class QuizResultDefine
{
	public static string RESOURCE_PATH = "Scene/QuizResult/";
	
	public static float FULL_SUCCESS_BONUS_RATIO = 0.25f;
	public static float UNUSED_SKILL_BONUS_RATIO = 0.25f;
	public static float PERFECT_BONUS_RATIO = 0.5f;
	
	public static float[,] difficult_bonus_tbl = new float[,] {
		{1.0f, 	1.5f,     2.0f},
		{1.5f, 	4f,     6.0f},
		};
	
	public static float GetDifficultBonus(uint sel_category, uint difficult)
	{
		// sel_category is 1-based and picks the row: category 2 at difficulty 1 gives 4.
		return difficult_bonus_tbl[sel_category-1, difficult];
	}

}
