using UnityEngine;

/// <summary>
/// クイズ１問の共通情報
/// </summary>
public class QuizObject
{
	//クイズID
	public uint id;

	//問題文
	public string quiz_text;
}
