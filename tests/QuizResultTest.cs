// Quiz result (job 7): the scene adds the round's experience (saved), shows the points and the level-up bars, an
// evolution, and a tap leaves for home, or once per opened difficulty for its unlock ADV, or after the final evolution
// for the ending ADV of the queen reached and the staff roll.
using UnityEngine;
using Xunit;

public class QuizResultTest : GameTest
{
	// A save with character id at level/exp in subject 1, a config past the tutorial at the given condition.
	internal static void Save(uint id, uint subject, uint level, float exp, uint condition = 0, bool shown = false)
	{
		CharacterMaster.InitCharacterMaster();
		SaveDataManager.CheckAndCreateSaveData();
		ConfigDataManager.CheckAndCreateConfigData();
		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot(0);
		CharacterLogic.Revolution(ref slot.c_info, id);
		CharacterLogic.SetSubjectLevel(ref slot.c_info, subject, level);
		CharacterLogic.AddExp(ref slot.c_info, subject, exp);
		SaveDataManager.SaveSaveDataSlot(0, slot);
		ConfigData c = ConfigDataManager.Load();
		c.is_play_tutorial = true;
		c.QuizSelectCondition = condition;
		c.SetIsShowUnlockDifficultAdv(condition, shown);
		ConfigDataManager.Save(c);
	}

	// A ○× easy round of genre 1 (no difficulty bonus) as QuizGame leaves it.
	internal static void Round(float point)
	{
		EnsureBundles();
		GameController.SelectInfo = new CategorySelectInfo();
		GameController.SelectInfo.SetCategoryInfo(0, 1, 1, 0);
		GameController.ResultInfo = new QuizResultInfo { Point = point, IsSuccess = true };
		GameController.NextSceneName = null;
	}

	static void Until(System.Func<bool> done, int frames = 400)
	{
		for (int i = 0; i < frames && !done(); i++) Host.Step();
		Assert.True(done());
	}

	[Fact]
	public void AResultSavesTheGrowthShowsTheEvolutionAndOpensItsAdv()
	{
		Round(60);
		Save(2, 1, 3, 100, 1);   // 100 + 60 of 150 -> level 4 (10 exp): evolution 2 -> 3 opens NORMAL_2
		Load("QuizResult");
		CharacterInfo saved = SaveDataManager.GetCharacterInfo();
		Assert.Equal(new object[] { 3u, 4u, 10f }, new object[] { saved.id, saved.subject_1_level, saved.subject_1_exp });
		Assert.Equal(2u, ConfigDataManager.Load().QuizSelectCondition);
		Assert.Equal(new[] { "60", "60", "3" }, new[] { Text("point_text"), Text("exp_text"), Text("level_text_1") });
		Tap("point_text");
		Assert.Null(GameController.NextSceneName);
		Until(() => GameObject.Find("ADV_BU(Clone)") != null);
		Assert.Equal("4", Text("level_text_1"));
		Tap("point_text");
		Assert.Equal("adv_DifOp_1", GameController.NextSceneName);
		Assert.Equal("Home", GameController.AdvNextSceneName);
	}

	// no level-up here: the bar fills to 20 of 50 and a tap leaves
	[Theory]
	[InlineData(1u, false, "Home")]
	[InlineData(3u, false, "adv_DifOp_2")]
	[InlineData(3u, true, "Home")]
	public void ATapLeavesForTheUnlockAdvOnlyOncePerCondition(uint condition, bool shown, string next)
	{
		Round(20);
		Save(1, 1, 1, 0, condition, shown);
		Load("QuizResult", 150);
		Assert.Equal("40", Text("per_text_1"));
		Tap("point_text");
		Assert.Equal(next, GameController.NextSceneName);
		Assert.True(ConfigDataManager.Load().GetIsShowUnlockDifficultAdv(condition));
	}

	[Fact]
	public void TheFinalEvolutionLeavesForItsEndingThenTheStaffRoll()
	{
		Round(20.9f);
		Save(10, 1, 19, 940);   // 940 + 20 of 950 -> level 20: the final evolution 10 -> 14
		Load("QuizResult", 300);
		Assert.Equal("20", Text("point_text"));
		Tap("point_text");
		Assert.Equal("adv_14", GameController.NextSceneName);
		Host.Frames(3);
		Assert.Equal("adv_14", Application.loadedLevelName);
		Tap("skip", 150);
		Assert.Equal("StaffRoll", Application.loadedLevelName);
	}
}
