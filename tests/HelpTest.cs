// Help (job 10): six topic sheets, the policy pager, the play-data reset with the tutorial-skip question.
using UnityEngine;
using Xunit;

public class HelpTest : GameTest
{
	/// <summary>
	/// Marks the tutorial played and clears NextSceneName before loading Help, so a later null or
	/// scene name comes only from this scene.
	/// </summary>
	static void Open()
	{
		EnsureBundles();
		ConfigDataManager.CheckAndCreateConfigData();
		ConfigDataManager.SetDefaultData(true);
		GameController.NextSceneName = null;
		Load("Help");
	}

	[Fact]
	public void TopicTapOpensItsSheetAndCloseShutsIt()
	{
		Open();
		// TITLE_0 to TITLE_5 each show HelpMsg.GetHelpTitle of their own index.
		for (int i = 0; i < 6; i++) Assert.Equal(HelpMsg.GetHelpTitle(i), Text("TITLE_" + i));
		Tap("3");
		Assert.Equal(HelpMsg.GetContent(3), Text("sheet_text"));
		// Topic 3 is a plain sheet and has no pager; only the policy topic 5 gets one.
		Assert.Null(GameObject.Find("PAGER"));
		// While a sheet is open, other topics don't take the tap, so the text stays topic 3's.
		Tap("4");
		Assert.Equal(HelpMsg.GetContent(3), Text("sheet_text"));
		Tap("close");
		Assert.Null(GameObject.Find("HELP_SHEET"));
		// Once the sheet is closed, the topic buttons answer again and topic 4 opens.
		Tap("4");
		Assert.Equal(HelpMsg.GetContent(4), Text("sheet_text"));
	}

	[Fact]
	public void PolicyPagerHidesTheArrowAtEachEnd()
	{
		Open();
		Tap("5");
		string[] pages = HelpMsg.GetPolicyContent();
		// The left label is the current page and the right one the total, starting at 1 of
		// pages.Length.
		Assert.Equal(new[] { "1", pages.Length.ToString() }, new[] { Text("page_num_left"), Text("page_num_right") });
		Assert.Equal(HelpMsg.GetPolicyContentByPageNum(0), Text("sheet_text"));
		Assert.Null(GameObject.Find("prev"));
		// pages.Length - 1 taps reach the last page; for example, with 4 pages three taps leave
		// the left label at "4".
		for (int i = 1; i < pages.Length; i++) Tap("next");
		Assert.Equal(pages.Length.ToString(), Text("page_num_left"));
		Assert.Equal(HelpMsg.GetPolicyContentByPageNum(pages.Length - 1), Text("sheet_text"));
		Assert.Null(GameObject.Find("next"));
		// One step back from the last page brings next back, so the arrows follow the page and not
		// a one-way flag.
		Tap("prev");
		Assert.Equal((pages.Length - 1).ToString(), Text("page_num_left"));
		Assert.NotNull(GameObject.Find("next"));
	}

	// The reset asks twice; "no" at first keeps everything, then "yes" to the skip goes to Home with the
	// tutorial played, "no" back to Title with it to play; either resets the character and the opened difficulties.
	[Theory]
	[InlineData(new[] { "dialog_no_off" }, null, true, 2u)]
	[InlineData(new[] { "dialog_yes_off", "dialog_yes_off" }, "Home", true, 1u)]
	[InlineData(new[] { "dialog_yes_off", "dialog_no_off" }, "Title", false, 1u)]
	public void DataResetAsksAboutTheTutorial(string[] answers, string next, bool tutorialPlayed, uint character)
	{
		// The test sets character 2 and condition 2 beforehand so that a reset shows as id 1 and
		// condition 0.
		Open();
		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot(0);
		slot.c_info.id = 2;
		SaveDataManager.SaveSaveDataSlot(0, slot);
		ConfigData config = ConfigDataManager.Load();
		config.QuizSelectCondition = 2;
		ConfigDataManager.Save(config);
		Tap("btn_data_init");
		Assert.StartsWith("プレイデータを初期化しますか？", Text("dialog_text"));
		Tap(answers[0]);
		if (answers.Length > 1)
		{
			// The first "yes" alone changes nothing; only the second answer resets.
			Assert.Equal(slot.c_info.id, SaveDataManager.LoadSaveDataSlot(0).c_info.id);
			Assert.Equal("チュートリアルをスキップしますか？", Text("dialog_text"));
			Tap(answers[1]);
		}
		else Assert.Null(GameObject.Find("DIALOG"));
		Assert.Equal(next, GameController.NextSceneName);
		Assert.Equal(tutorialPlayed, ConfigDataManager.IsPlayTutorial());
		Assert.Equal(character, SaveDataManager.LoadSaveDataSlot(0).c_info.id);
		// A reset (id 1) expects condition 0, and kept data (id 2) keeps the 2 set above.
		Assert.Equal(character == 1 ? 0u : 2u, ConfigDataManager.Load().QuizSelectCondition);
	}
}
