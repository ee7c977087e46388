/*
 * Loads the debug scene three times and checks the data created at launch. The first load reads a
 * 17-entry character master whose lookups by id agree, and creates a save with the default
 * character and a config at condition 0. The second load keeps a changed level and condition
 * instead of recreating them. The last load follows a save file overwritten with plain text and
 * gets a fresh default save.
 */
using System;
using UnityEngine;
using Xunit;

public class LaunchDataTest : GameTest
{
	[Fact]
	public void SceneLoadReadsMasterAndCreatesDataOnceKeepingIt()
	{
		Load("debugscene");
		Assert.Equal(17, CharacterMaster.m_character.Length);
		for (uint id = 1; id <= 17; id++)
		{
			// every lookup by id agrees on the same character
			CharacterMasterInfo m = CharacterMaster.GetCharacterMasterById(id);
			Assert.Equal(id, m.id);
			// Help message index 4 is message_5 with each backslash turned into a newline, and the
			// random message must be one of the five converted the same way.
			Assert.Equal(m.message_5.Replace("\\", "\n"), CharacterMaster.GetCharacterHelpMessage(id, 4));
			Assert.Contains(CharacterMaster.GetCharacterMessageRandomById(id),
				Array.ConvertAll(new[] { m.message_1, m.message_2, m.message_3, m.message_4, m.message_5 }, s => s.Replace("\\", "\n")));
		}
		Assert.Equal("学問の国をおさめる女王。\n最後の姿。", CharacterMaster.GetCharacterMasterById(17).StatusComment);

		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot(0);
		Assert.Equal(GameDefine.DEFAULT_CHARACTER_ID, slot.c_info.id);
		Assert.Equal(GameDefine.DEFAULT_CHARACTER_NAME, slot.c_info.name);
		Assert.Equal(CharacterMaster.GetCharacterMasterById(1).skill_type, slot.c_info.skill_type);
		Assert.Equal(1u, slot.c_info.subject_3_level);
		Assert.Equal(0u, ConfigDataManager.Load().QuizSelectCondition);

		slot.c_info.subject_3_level = 7;
		SaveDataManager.SaveSaveDataSlot(0, slot);
		ConfigDataManager.UpdateDifficultLevel(2);
		Load("debugscene");
		Assert.Equal(7u, SaveDataManager.GetCharacterInfo().subject_3_level);
		Assert.Equal(2u, ConfigDataManager.Load().QuizSelectCondition);

		// an unreadable save starts over
		System.IO.File.WriteAllText(SaveDataManager.file_name, "broken");
		Load("debugscene");
		Assert.Equal(1u, SaveDataManager.GetCharacterInfo().subject_3_level);
	}
}
