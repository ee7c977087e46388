/*
 * Maps the adventure script's Japanese keywords to numeric ids for faces, stage positions and
 * emotion icons, and turns a position id into an X coordinate.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アドベンチャー画面の定数定義をまとめたクラス
/// </summary>

public class AdventureDefine
{
	public static string[] DifficultOpenPrevScene =
		{
		"QuizResult",
	};
	
	private static float[] POS_LIST = new float[]
	{
		-1.5f,	// 左
		 0.0f,	// 中央
		 1.5f,	// 右
		-7.0f,	// 画面外左
		 7.0f,	// 画面外右
	};
		
	private static Dictionary<string, int> faceDictionary = new Dictionary<string,int>(){
		{"通常", 0},
		{"笑", 1},
		{"悲", 2},
		{"喜", 3},
		{"特殊表情1", 4},
		{"特殊表情2", 5},
		{"特殊表情3", 6},
		{"特殊表情4", 4}
	};
	
	private static Dictionary<string, int> posDictionary = new Dictionary<string,int>(){
		{"左", 0},
		{"中央", 1},
		{"右", 2},
		{"画面外左", 3},
		{"画面外右", 4},
	};
	
	private static Dictionary<string, uint> emoDictionary = new Dictionary<string, uint>() {
		{"渦", 0},
		{"驚き", 1},
		{"花", 2},
		{"星", 3},
		{"ハート", 4},
		{"汗", 5},
		{"無", 6},
	};
	public static float GetPositionXByIndex(int index)
	{
		// A negative index yields 0, the same as the centre slot, and an index of 5 or more
		// throws; posDictionary's ids 0–4 follow POS_LIST's order, so key 右 gives id 2 and X 1.5.
		if(index < 0)
		{
			return 0.0f;
		}
		return POS_LIST[index];
	}
	
	public static int GetFaceIdByKey(string key) {
		// An unknown key throws KeyNotFoundException, and so do the position and emotion lookups.
		return faceDictionary[key];
	}
	
	public static int GetPosIdByKey(string key) {
		return posDictionary[key];
	}

	public static uint GetEmoIdByKey(string key) {
		return emoDictionary[key];
	}

}
