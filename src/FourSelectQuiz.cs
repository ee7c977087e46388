/*
 * Four-choice quiz with a 1-based answer_num against 0-based choice indexes. GetDifferentNumber
 * returns distinct random wrong-choice indexes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ４択クイズ。answer_num は 1〜4、選択肢のインデックスは 0〜3
/// </summary>
public class FourSelectQuiz : QuizObject
{
	//選択肢の文字列
	public string[] quiz_sel_text;

	//正解の番号（1〜4）
	public byte answer_num;

	public void Init(uint id, string quiz_text, byte answer_num, string sel_1, string sel_2, string sel_3, string sel_4)
	{
		this.id = id;
		this.quiz_text = quiz_text;
		this.answer_num = answer_num;
		quiz_sel_text = new string[]{ sel_1, sel_2, sel_3, sel_4 };
	}

	//間違いの選択肢のインデックスをランダムで num 個返す
	public uint[] GetDifferentNumber(uint num)
	{
		List<uint> wrong = new List<uint>();
		for(uint i = 0; i < quiz_sel_text.Length; i++)
		{
			// answer_num 2 excludes index 1, leaving 0, 2 and 3 as candidates.
			if(i != answer_num - 1)
			{
				wrong.Add(i);
			}
		}
		uint[] ret = new uint[num];
		for(int i = 0; i < num; i++)
		{
			int index = Random.Range(0, wrong.Count);
			ret[i] = wrong[index];
			// Removing each pick keeps the results distinct; num 2 returns two different wrong
			// indexes.
			wrong.RemoveAt(index);
		}
		return ret;
	}
}
