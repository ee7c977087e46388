using UnityEngine;

/// <summary>
/// The quiz select scene behind the tutorial's QuizSelect steps: a tap reaches the scene only when
/// TutorialManager lets it through (a genre of the ○× quiz, then the confirm button).
/// </summary>
public class TutorialQuizSelect : QuizSelect
{
	protected override void SceaneStart()
	{
		base.SceaneStart();
		TutorialManager.AddQuizSelectTutorial();
		TutorialManager.CreateTutorialObject();
	}

	protected override void SceaneUpdate()
	{
		if (!TutorialManager.CheckTutorial())
		{
			return;
		}
		base.SceaneUpdate();
	}
}
