// Tutorial (job 11): the QuizSelect and QuizResult steps gate the taps (TutorialManager.CheckTutorial), advance
// with them, and leaving the result ends the tutorial with TutorialManager.Finish saved.
using UnityEngine;
using Xunit;

public class TutorialStepsTest : GameTest
{
	// A fresh save (tutorial unplayed) with the earlier scenes' steps played: one stale step is left at the head.
	static void Reach()
	{
		EnsureBundles();
		TutorialManager.Init();
		while (TutorialManager.IsExistNextTutorial()) TutorialManager.NextTutorial();
		GameController.NextSceneName = null;
	}

	static string Word() { return Text("TUTORIAL_WINDOW(Clone)/fairy_word"); }

	[Fact]
	public void QuizSelectStepsLetOnlyTheTaughtTapsThrough()
	{
		Reach();
		Load("QuizSelect");
		Assert.StartsWith("ジャンルと難易度を", Word());
		for (int i = 0; i < 7; i++) Tap("home");
		Assert.StartsWith("マリン様が成長すれば", Word());
		Tap("2_1");
		Tap("home");
		Assert.StartsWith("マリン様が成長すれば", Word());
		Assert.Null(GameController.NextSceneName);
		Tap("1_3", 40);
		for (int i = 0; i < 4; i++) Tap("btm_stat_on");
		Assert.Null(GameController.NextSceneName);
		Assert.StartsWith("今回は『やさしい』", Word());
		Tap("btm_stat_on");
		Assert.Equal("QuizGame", GameController.NextSceneName);
		Assert.Equal(new[] { 1, 3, 0 }, new[] { GameController.SelectInfo.quiz_sel_category, GameController.SelectInfo.quiz_category, GameController.SelectInfo.difficult });
	}

	[Fact]
	public void QuizResultStepsShowTheEvolutionAndFinishTheTutorial()
	{
		Reach();
		GameController.SelectInfo = new CategorySelectInfo { quiz_category = 1, quiz_sel_category = 1, difficult = 1 };
		GameController.ResultInfo = new QuizResultInfo { Point = 60, IsSuccess = true };   // x1.5: 90 -> level 2, evolution 1 -> 2
		Load("QuizResult", 120);
		Assert.StartsWith("お疲れ様", Word());
		Assert.Equal("1", Text("level_text_1"));
		for (int i = 0; i < 3; i++) Tap("point_text");
		Assert.Null(GameObject.Find("TUTORIAL_WINDOW(Clone)"));
		Host.Frames(300);
		Assert.Equal("2", Text("level_text_1"));
		Tap("point_text");
		Assert.StartsWith("やった！", Word());
		Assert.Null(GameObject.Find("ADV_BU(Clone)"));
		for (int i = 0; i < 10; i++) Tap("point_text");
		Host.Frames(2);
		Assert.NotNull(GameObject.Find("ADV_BU(Clone)"));
		Assert.False(ConfigDataManager.IsPlayTutorial());
		Tap("point_text");
		Assert.True(ConfigDataManager.IsPlayTutorial());
		Assert.Equal("Home", GameController.NextSceneName);
	}
}
