using UnityEngine;

/// <summary>
/// The quiz result scene behind the tutorial's QuizResult steps; an evolution waits for the
/// revolution steps, and leaving the scene finishes the tutorial.
/// </summary>
public class TutorialQuizResult : QuizResult
{
	private bool is_revolution_tutorial = false;

	protected override void SceaneStart()
	{
		base.SceaneStart();
		TutorialManager.AddResultTutorial();
		TutorialManager.CreateTutorialObject();
	}

	protected override void SceaneUpdate()
	{
		if (!TutorialManager.CheckTutorial())
		{
			return;
		}
		if (controller.crt_sceane == (byte)RESULT_SCENE.REVOLUTION && !is_revolution_tutorial)
		{
			// The next tap opens the first revolution step (the previous step is still at the head).
			is_revolution_tutorial = true;
			TutorialManager.AddRevolutionTutorial();
			return;
		}
		base.SceaneUpdate();
	}

	protected override void Leave()
	{
		TutorialManager.Finish();
		base.Leave();
	}
}
