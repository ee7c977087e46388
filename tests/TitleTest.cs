// Title (job 3): the intro (a tap skips each part), the start button to adv_op while the tutorial is unplayed and to
// Home after, the SNS icons reaching SNSManager.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTest : GameTest
{
	static void Open(bool tutorialPlayed)
	{
		EnsureBundles();
		ConfigDataManager.CheckAndCreateConfigData();
		ConfigDataManager.SetDefaultData(tutorialPlayed);
		Load("Title");
	}

	static bool Shown(string name) { return GameObject.Find(name).GetComponent<Renderer>().enabled; }

	[Theory]
	[InlineData(false, "adv_op", "Home")]
	[InlineData(true, "Home", "none")]
	public void TapsSkipTheIntroAndStartLeadsOn(bool tutorialPlayed, string next, string advNext)
	{
		Open(tutorialPlayed);
		// Setting "none" beforehand shows whether start writes AdvNextSceneName: with the tutorial
		// unplayed it becomes "Home", the scene after adv_op, and with it played it stays "none".
		GameController.AdvNextSceneName = "none";
		// The first tap skips the background part and the second the title part, whose buttons
		// need the extra frames to appear.
		Tap("Main");
		Tap("Main", 3);
		Tap("start_off");
		Assert.Equal(new[] { "Title", next, advNext }, new[] { GameController.PrevSceneName, GameController.NextSceneName, GameController.AdvNextSceneName });
	}

	[Fact]
	public void IntroPlaysBackgroundThenTitleThenShowsTheButtons()
	{
		Open(true);
		// After 100 frames the title animation is still hidden, so the background part is still
		// running until the tap skips it.
		Host.Frames(100);
		Assert.False(Shown("a_title_anime_1_ssa"));
		Tap("Main", 3);
		Assert.True(Shown("a_title_anime_1_ssa"));
		Host.Frames(60);
		Assert.Null(GameObject.Find("start_off"));
		Assert.Null(GameObject.Find("TwitterIcon"));
		Host.Frames(70);
		Assert.NotNull(GameObject.Find("start_off"));
		Assert.NotNull(GameObject.Find("TwitterIcon"));
	}

	[Theory]
	[InlineData("TwitterIcon", "SNS: Twitter: ")]
	[InlineData("LineIcon", "SNS: LINE: ")]
	[InlineData("PrevAppLink", "SNS: Store: ")]
	public void IconsReachSNSManager(string icon, string sent)
	{
		Open(true);
		Tap("Main");
		Tap("Main", 3);
		// Console output is captured to see what the tap sends, and the finally block puts the old
		// writer back even if the tap throws.
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { Tap(icon); }
		finally { Console.SetOut(console); }
		Assert.Contains(sent, log.ToString());
		// An icon sends its message without leaving the scene.
		Assert.Equal("Title", Application.loadedLevelName);
	}
}
