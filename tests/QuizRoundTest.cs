/*
 * Drives QuizGameController, Skill, the quiz classes and the CSV reader without a scene, against
 * the quiz master text assets. A round is built from a CategorySelectInfo placed on
 * GameController. Its drawn quizzes are matched row by row with the master, its end is found by
 * the loop QuizGame runs, and SetResultInfo writes the flags to GameController.ResultInfo. Skills
 * are checked for removing only wrong choices and for an effect time counted in Update calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizRoundTest : GameTest
{
	/// <summary>
	/// Creates the master, save and config that the controller and Skill read; a Skill takes its
	/// effect type from slot 0's skill_type.
	/// </summary>
	internal static void NewSave()
	{
		CharacterMaster.InitCharacterMaster();
		SaveDataManager.CheckAndCreateSaveData();
		ConfigDataManager.CheckAndCreateConfigData();
	}

	/// <summary>
	/// Splitting on '\n' keeps every line, so the drawn count must equal the master's line count.
	/// </summary>
	static string[][] Rows(string file)
	{
		string text = Resources.Load<TextAsset>("NotAssetBundle/Data/master/TextAsset/Quiz/" + file).text;
		return text.Split('\n').Select(l => l.Split(',')).ToArray();
	}

	// genre, type (1 ○×, 2 four), difficulty, right answers, skill used, points won (clear: 75 for 1/1, 60 for 2/2, 65 for 1/0) -> result flags
	[Theory]
	[InlineData(2, 1, 1, 5, false, 100f, true, true, true, true)]
	[InlineData(4, 2, 2, 5, true, 60f, true, false, true, false)]
	[InlineData(1, 1, 0, 3, false, 64.9f, false, false, false, true)]
	public void RoundDrawsTheSelectedQuizzesEndsAfterFiveAndSetsTheResult(int genre, int type, int difficult, int right,
		bool useSkill, float point, bool success, bool perfect, bool full, bool unused)
	{
		NewSave();
		GameController.SelectInfo = new CategorySelectInfo();
		GameController.SelectInfo.SetCategoryInfo(0, genre, type, difficult);
		var c = new QuizGameController(GameController.SelectInfo);
		// limit_time is seconds times 60: difficulties 0, 1 and 2 give 20, 15 and 10 s, so
		// difficulty 1 gives 900.
		Assert.Equal(new[] { 20, 15, 10 }[difficult] * 60f, c.limit_time);

		string[][] rows = Rows((type == 1 ? "Two" : "Four") + "/QuizMaster_" + (genre - 1));
		QuizObject[] drawn = type == 1 ? (QuizObject[])c.two_sel_quiz : c.four_sel_quiz;
		Assert.Equal(rows.Length, drawn.Length);
		Assert.True(drawn.Length >= 6, "the reset skill takes the sixth");
		foreach (QuizObject q in drawn)
		{
			// Single fails on a missing or repeated question text, so each drawn quiz must match
			// exactly one master row.
			string[] row = rows.Single(r => r[0] == q.quiz_text);
			// A ○× answer is true when column 1 is "○"; for four choices, column 1 is the answer
			// number and the rest are the choice texts.
			if (type == 1) Assert.Equal(row[1] == "○", ((TwoSelectQuiz)q).answer);
			else
			{
				Assert.Equal(row[1], ((FourSelectQuiz)q).answer_num.ToString());
				Assert.Equal(row.Skip(2), ((FourSelectQuiz)q).quiz_sel_text);
			}
		}

		// The Skill is built from the name "sukiru_ok", so an object with that name is created
		// first.
		new GameObject("sukiru_ok");
		var skill = new Skill("sukiru_ok");
		// as QuizGame: Failed ends the all-right run, ResultEnd asks IsGameEnd (its points: QuizGameTest)
		for (int n = 0; n < 9; n++)
		{
			// With useSkill, the skill is in use on the second question and can't be used again.
			if (useSkill && n == 1) { skill.SetActive(true); skill.SetCanActive(false); }
			// From question index right on, the round is no longer perfect; for example, right 3
			// clears it at n = 3.
			if (n >= right) c.is_perfect = false;
			if (c.IsGameEnd()) break;
			c.crt_quiz_num++;
			skill.SetActive(false);
		}
		// IsGameEnd stops the loop on the fifth question, index 4, well before the bound of nine.
		Assert.Equal(4, c.crt_quiz_num);
		c.crt_point = point;
		c.SetResultInfo(skill);
		QuizResultInfo res = GameController.ResultInfo;
		Assert.Equal(point, res.Point, 3);
		// The points set the success flag against the clear score: for genre 1 at difficulty 0 the
		// clear is 65, so 64.9 fails.
		Assert.Equal(new[] { success, perfect, full, unused }, new[] { res.IsSuccess, res.IsPerfect, res.IsFullSuccess, res.IsUnusedSkill });
	}

	// a replay draws the other type from its master and starts a new result
	[Fact]
	public void ReplayDrawsTheOtherTypeAndStartsANewResult()
	{
		NewSave();
		GameController.SelectInfo = new CategorySelectInfo();
		GameController.SelectInfo.SetCategoryInfo(0, 1, 1, 0);
		var c = new QuizGameController(GameController.SelectInfo);
		new GameObject("sukiru_ok");
		var skill = new Skill("sukiru_ok");
		c.crt_point = 100f;
		c.SetResultInfo(skill);
		// A replay after a ○× round draws the four-choice master of the same genre.
		c.ReplayInit();
		Assert.Equal(Rows("Four/QuizMaster_0").Length, c.four_sel_quiz.Length);
		c.is_perfect = false;
		c.crt_point = 10f;
		c.SetResultInfo(skill);
		QuizResultInfo res = GameController.ResultInfo;
		// 10 points and a lost perfect give all three flags false, so nothing is kept from the
		// earlier 100-point result.
		Assert.Equal(new[] { false, false, false }, new[] { res.IsSuccess, res.IsPerfect, res.IsFullSuccess });
	}

	[Fact]
	public void SkillsRemoveOnlyWrongChoices()
	{
		var two = new TwoSelectQuiz();
		two.Init(0, "q", true);
		// For ○×, GetDifferent gives the index of the wrong choice: 1 when the answer is true, 0
		// when it is false.
		Assert.Equal(1u, two.GetDifferent());
		two.Init(0, "q", false);
		Assert.Equal(0u, two.GetDifferent());
		var four = new FourSelectQuiz();
		// Every answer 1 to 4 and every count 1 to 3, repeated 20 times over varied draws; indices
		// are 0-based, so answer 3 excludes index 2.
		for (byte answer = 1; answer <= 4; answer++)
			for (uint n = 1; n <= 3; n++)
				for (int k = 0; k < 20; k++)
				{
					four.Init(0, "q", answer, "a", "b", "c", "d");
					uint[] wrong = four.GetDifferentNumber(n);
					Assert.Equal((int)n, wrong.Distinct().Count());
					Assert.All(wrong, i => Assert.True(i < 4 && i != answer - 1));
				}
	}

	// skill type, frames since use -> still in effect
	[Theory]
	[InlineData(1u, 900, true)]
	[InlineData(3u, 59, true)]
	[InlineData(6u, 60, false)]
	public void SkillFromTheSaveActsOnceAGameForItsEffectTime(uint type, int frames, bool effect)
	{
		NewSave();
		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot(0);
		slot.c_info.skill_type = type;
		SaveDataManager.SaveSaveDataSlot(0, slot);
		var icon = new GameObject("sukiru_ok");
		var skill = new Skill("sukiru_ok");
		// The skill starts unused and usable, with its effect type taken from the save.
		skill.SetActive(false);
		skill.SetCanActive(true);
		Assert.Equal(type, skill.effect_type);
		Assert.False(skill.IsEffectTime());
		skill.SetActive(true);
		skill.SetCanActive(false);
		// Using the skill hides its icon object.
		Assert.False(icon.activeSelf);
		for (int i = 0; i < frames; i++) skill.Update();
		// GetCurrentTime counts Update calls since use: type 1 is still in effect at 900, type 3
		// at 59, and type 6 has ended at 60.
		Assert.Equal((uint)frames, skill.GetCurrentTime());
		Assert.Equal(effect, skill.IsEffectTime());
		// Turning the skill off ends the effect and leaves it unusable, so it acts once a game.
		skill.SetActive(false);
		Assert.False(skill.IsEffectTime());
		Assert.False(skill.CanActive());
	}

	[Theory]
	[InlineData("a,○\nb,×")]
	[InlineData("a,○\r\nb,×\r\n")]
	[InlineData("\na,○\n\nb,×\n\n")]
	public void CsvRowsSplitOnCommasSkippingBlankLines(string text)
	{
		// LF, CRLF with a trailing break, and blank lines all yield the same two rows, so carriage
		// returns are dropped and empty lines skipped.
		var rows = Common.GetCSVFormatData(new TextAsset(text));
		Assert.Equal(2, rows.Count);
		Assert.Equal(new[] { "a", "○" }, rows[0]);
		Assert.Equal(new[] { "b", "×" }, rows[1]);
	}
}
