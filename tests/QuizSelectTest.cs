// Quiz select (job 5): a "<type>_<genre>" tap opens the difficulty dialog, confirm sets GameController.SelectInfo
// and goes to QuizGame; the difficulties (and the 4-choice type) stay locked by ConfigData's condition.
using UnityEngine;
using Xunit;

public class QuizSelectTest : GameTest
{
	static void Open(uint condition)
	{
		EnsureBundles();
		ConfigDataManager.CheckAndCreateConfigData();
		ConfigDataManager.SetDefaultData(true);
		var c = ConfigDataManager.Load(); c.QuizSelectCondition = condition; ConfigDataManager.Save(c);
		Load("QuizSelect");
	}

	[Fact]
	public void ChoosingAQuizSetsTheSelectionAndStartsTheGame()
	{
		Open(0);
		GameController.SelectInfo = new CategorySelectInfo();
		Tap("1_2", 40);
		Tap("btm_stat_on");
		var s = GameController.SelectInfo;
		Assert.Equal(new[] { 1, 2, 0 }, new[] { s.quiz_sel_category, s.quiz_category, s.difficult });
		Host.Frames(3);
		Assert.Equal("QuizGame", Application.loadedLevelName);
	}

	// A locked level has no collider: its tap only unfocuses the default level, which turns confirm off; 2_x opens no
	// dialog before EASY_4 (1). level null: the default; difficulty -1: nothing confirmed.
	[Theory]
	[InlineData(0u, "1_1", "level_2", -1)]
	[InlineData(2u, "1_1", "level_2", 1)]
	[InlineData(2u, "1_4", "level_3", -1)]
	[InlineData(3u, "1_4", "level_3", 2)]
	[InlineData(0u, "2_1", null, -1)]
	[InlineData(1u, "2_1", null, 0)]
	[InlineData(3u, "2_3", "level_2", 1)]
	[InlineData(3u, "2_3", "level_3", -1)]
	[InlineData(4u, "2_3", "level_3", 2)]
	public void DifficultiesOpenWithTheCondition(uint condition, string quiz, string level, int difficulty)
	{
		Open(condition);
		GameController.SelectInfo = null;
		Tap(quiz, 40);
		if (level != null) Tap(level);
		Host.Tap("btm_stat_on");
		Host.Frames(5);
		Assert.Equal(difficulty >= 0 ? "QuizGame" : "QuizSelect", Application.loadedLevelName);
		if (difficulty >= 0) Assert.Equal(difficulty, GameController.SelectInfo.difficult);
	}

	[Fact]
	public void CloseShutsTheDialogAndHomeLeaves()
	{
		Open(0);
		Tap("1_1", 40);
		Tap("close", 40);
		Assert.False(GameObject.FindWithTag("GameController").GetComponent<QuizSelectDialog>().IsEnable());
		Tap("home", 4);
		Assert.Equal("Home", Application.loadedLevelName);
	}
}
