using UnityEngine;

/// <summary>
/// クイズのまとまり（QuizGameController が持つだけで、中身はまだ使われていない）
/// </summary>
public class QuizGroup
{
}
