/*
 * Checks character growth after a quiz round and the CharacterLogic rules beneath it. Save writes
 * a fresh slot 0 with a chosen character and one subject's level and exp. Play sets
 * GameController's category and result statics and builds a QuizResultController from them. The
 * tests then check that controller's exp, level-up count and evolution flags, and what reached the
 * save slot and the config. The theories call CharacterLogic directly: AddExp's level-ups and cap,
 * CanRevolution's growth routes, and GetDifficultLevel's unlocks.
 */
using UnityEngine;
using Xunit;

public class GrowthTest : GameTest
{
	/// <summary>
	/// The exp field is found by a name built from the subject number, because CharacterInfo keeps
	/// a separate level and exp field for each subject.
	/// </summary>
	static void Save(uint id, uint subject, uint level, float exp)
	{
		QuizRoundTest.NewSave();
		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot(0);
		CharacterLogic.Revolution(ref slot.c_info, id);
		CharacterLogic.SetSubjectLevel(ref slot.c_info, subject, level);
		typeof(CharacterInfo).GetField("subject_" + subject + "_exp").SetValue(slot.c_info, exp);
		SaveDataManager.SaveSaveDataSlot(0, slot);
	}

	/// <summary>
	/// genre picks the subject whose exp grows, so Play(2, ...) raises subject_2. The last three
	/// flags fill the result's perfect, all-right and unused-skill bonuses.
	/// </summary>
	static QuizResultController Play(int genre, int type, int difficult, float point, bool success, bool perfect = false, bool full = false, bool unused = false)
	{
		GameController.SelectInfo = new CategorySelectInfo();
		GameController.SelectInfo.SetCategoryInfo(0, genre, type, difficult);
		GameController.ResultInfo = new QuizResultInfo { Point = point, IsSuccess = success, IsPerfect = perfect, IsFullSuccess = full, IsUnusedSkill = unused };
		return new QuizResultController(GameController.ResultInfo);
	}

	[Fact]
	public void ResultAddsExpWithBonusesLevelsUpAndSavesTheEvolution()
	{
		Save(1, 2, 1, 0);
		// 100 points x 1.5 (○× normal) x (1 + 0.5 perfect + 0.25 all right + 0.25 no skill) = 300 = 50 + 100 + 150
		QuizResultController r = Play(2, 1, 1, 100, true, true, true, true);
		Assert.Equal(300f, r.CalcGetExpPoint());
		// Level 4 is reached with nothing left over. At that level character 1 evolves into 2,
		// whose next route is 3.
		Assert.Equal(3u, r.level_up_count);
		Assert.True(r.IsRevolution());
		CharacterInfo saved = SaveDataManager.GetCharacterInfo();
		Assert.Equal(new[] { 2u, 4u, 1u, 3u }, new[] { saved.id, saved.subject_2_level, saved.subject_1_level, saved.next_id_1 });
		Assert.Equal(0f, saved.subject_2_exp);
		// The evolved character takes its skill type from its master entry. The config records it
		// as got and unlocks the NORMAL_2 selection.
		Assert.Equal(CharacterMaster.GetCharacterMasterById(2).skill_type, saved.skill_type);
		ConfigData config = ConfigDataManager.Load();
		Assert.True(config.GetCharacterGetInfoById(2));
		Assert.Equal((uint)GameDefine.QUIZ_SELECT_CONDITION.NORMAL_2, config.QuizSelectCondition);

		// a failed round adds its bare points; the level already reached evolves 2 -> 3
		r = Play(2, 1, 1, 40, false);
		Assert.Equal(0u, r.level_up_count);
		saved = SaveDataManager.GetCharacterInfo();
		Assert.Equal(new[] { 3u, 4u }, new[] { saved.id, saved.subject_2_level });
		// The 40 points stay as exp because no level was gained.
		Assert.Equal(40f, saved.subject_2_exp);
		Assert.True(ConfigDataManager.Load().GetCharacterGetInfoById(3));
	}

	[Fact]
	public void LastEvolutionIsFlaggedAndNothingEvolvesPastIt()
	{
		// Character 13 at level 19 with 900 exp: a failed 50-point round gives the one level-up to
		// the cap of 20.
		Save(13, 4, 19, 900);
		QuizResultController r = Play(4, 1, 0, 50, false);
		Assert.Equal(1u, r.level_up_count);
		Assert.False(r.IsRevolution());
		// With no evolution left, the round flags the last evolution instead and saves
		// is_last_revolution. next_id_1 stays 0.
		Assert.True(r.IsLastRevolution());
		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot(0);
		Assert.True(slot.is_last_revolution);
		Assert.Equal(new[] { 13u, 20u, 0u }, new[] { slot.c_info.id, slot.c_info.subject_4_level, slot.c_info.next_id_1 });
		ConfigData config = ConfigDataManager.Load();
		Assert.True(config.GetCharacterGetInfoById(17));
		Assert.Equal((uint)GameDefine.QUIZ_SELECT_CONDITION.HARD_4, config.QuizSelectCondition);

		// A perfect round at the cap evolves nothing: GetRevolutionCharacterId gives 0 and the id
		// stays 13.
		r = Play(4, 1, 0, 100, true, true, true, true);
		Assert.False(r.IsRevolution());
		Assert.Equal(0u, r.GetRevolutionCharacterId());
		Assert.Equal(13u, SaveDataManager.GetCharacterInfo().id);
	}

	// level, exp held, exp added -> level, exp left, level-ups
	[Theory]
	[InlineData(1u, 0f, 49f, 1u, 49f, 0u)]
	[InlineData(1u, 30f, 300f, 4u, 30f, 3u)]
	[InlineData(19u, 0f, 5000f, 20u, 0f, 1u)]
	[InlineData(20u, 0f, 100f, 20u, 0f, 0u)]
	public void AddExpLevelsUpUpToTheCap(uint level, float held, float add, uint after, float left, uint ups)
	{
		// Worked row: level 1 with 30 held plus 300 gives 330. The steps of 50, 100 and 150 take
		// 300, leaving 30 exp at level 4 after 3 level-ups. At the cap, as in the rows starting at
		// 19 and 20, the surplus is dropped and exp stays 0.
		var info = new CharacterInfo { subject_3_level = level, subject_3_exp = held };
		Assert.Equal(ups, CharacterLogic.AddExp(ref info, 3, add));
		Assert.Equal(after, info.subject_3_level);
		Assert.Equal(left, info.subject_3_exp);
		// Only subject 3 changes; the other subjects' levels stay 0.
		Assert.Equal(0u, info.subject_2_level + info.subject_4_level);
		// ParameterGraph shows a next of -1 as a full bar
		Assert.Equal(after == CharacterLogic.MAX_LEVEL, CharacterLogic.GetNextExp(after) == -1);
	}

	// character, played subject, its level -> next character (0: none)
	[Theory]
	[InlineData(1u, 1u, 1u, 0u)]
	[InlineData(1u, 4u, 2u, 2u)]
	[InlineData(3u, 3u, 6u, 5u)]
	[InlineData(3u, 1u, 6u, 4u)]
	[InlineData(4u, 2u, 8u, 0u)]
	[InlineData(4u, 2u, 9u, 7u)]
	[InlineData(5u, 3u, 9u, 8u)]
	[InlineData(9u, 2u, 13u, 13u)]
	[InlineData(17u, 4u, 20u, 0u)]
	public void CanRevolutionFollowsTheGrowthRoutes(uint id, uint subject, uint level, uint next)
	{
		// The master table is set up before a character is looked up and copied into info.
		CharacterMaster.InitCharacterMaster();
		var info = new CharacterInfo();
		CharacterLogic.SetMasterToCharacterInfo(ref info, CharacterMaster.GetCharacterMasterById(id));
		// From the rows: character 1 evolves to 2 on subject 4 at level 2, but not on subject 1 at
		// level 1. Character 4 on subject 2 gives 0 at level 8 and 7 at level 9. Character 3 at
		// level 6 goes to 5 on subject 3 and to 4 on subject 1.
		Assert.Equal(next, CharacterLogic.CanRevolution(info, level, subject));
	}

	// level at an evolution -> QUIZ_SELECT_CONDITION (QuizSelectDialog: ○× normal at 2, hard at 3; 4-choice from 1, normal 3, hard 4)
	[Theory]
	[InlineData(1u, 0u)]
	[InlineData(2u, 1u)]
	[InlineData(4u, 2u)]
	[InlineData(9u, 3u)]
	[InlineData(13u, 4u)]
	public void GetDifficultLevelUnlocksByLevel(uint level, uint condition)
	{
		// The rows map levels 1, 2, 4, 9 and 13 to conditions 0 to 4 in turn.
		Assert.Equal(condition, CharacterLogic.GetDifficultLevel(level));
	}
}
