/*
 * Static store that carries the quiz selection, the quiz result and scene names between scenes.
 * All state is static: the singleton instance holds nothing, and the properties and the public
 * fields sel_info, result_info and adv_next_scene_name reach the same values. QuizGameController
 * writes result_info, and StaffRollController reads PrevSceneName and AdvNextSceneName.
 */
using UnityEngine;

public class GameController
{
	/// <summary>
	/// Private, so the static instance below is the only one.
	/// </summary>
	private GameController()
	{
	}

	//クイズ選択情報
	public static CategorySelectInfo sel_info = new CategorySelectInfo();

	//クイズ結果情報
	public static QuizResultInfo result_info = new QuizResultInfo();

	//次シーディ名 アドベンチャー画面用
	public static string adv_next_scene_name;

	//次シーディ名
	private static string next_scene_name;

	//PRシーディ名
	private static string prev_scene_name;

	private static GameController game_controller = new GameController ();

	public static GameController GetInstance()
	{
		return game_controller;
	}

	public static CategorySelectInfo SelectInfo
	{
		get
		{
			return sel_info;
		}

		set
		{
			sel_info = value;
		}
	}
	public static QuizResultInfo ResultInfo
	{
		get
		{
			return result_info;
		}
		
		set
		{
			result_info = value;
		}
	}

	public static string AdvNextSceneName
	{
		get{
			return adv_next_scene_name;
		}
		
		set{
			adv_next_scene_name = value;
		}
	}

	public static string NextSceneName
	{
		get
		{
			return next_scene_name;
		}

		set
		{
			next_scene_name = value;
		}
	}

	public static string PrevSceneName
	{
		get
		{
			return prev_scene_name;
		}
		
		set
		{
			prev_scene_name = value;
		}
	}
}
