using UnityEngine;

/// <summary>
/// ○×クイズ。選択肢は 0:○（TRUE） 1:×（FALSE）
/// </summary>
public class TwoSelectQuiz : QuizObject
{
	//正解が○なら true
	public bool answer;

	public void Init(uint id, string quiz_text, bool answer)
	{
		this.id = id;
		this.quiz_text = quiz_text;
		this.answer = answer;
	}

	//間違いの選択肢のインデックス
	public uint GetDifferent()
	{
		return answer ? 1u : 0u;
	}
}
