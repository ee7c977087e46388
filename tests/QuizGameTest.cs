// Quiz game (job 6): five questions answered by taps, points, history icons, the one skill a game, retire and the
// total result; then time over and each skill's effect. The tutorial's game (job 11): its skill lesson.
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizGameTest : GameTest
{
	static QuizGame Game { get { return GameObject.FindWithTag("GameController").GetComponent<QuizGame>(); } }

	// A game of the given type (1 ○×, 2 4-choice), genre 1, easy (20 s), played by a character with that skill.
	static void Start(int type, uint skill = 1, bool tutorial = false)
	{
		EnsureBundles();
		ConfigDataManager.CheckAndCreateConfigData();
		ConfigDataManager.SetDefaultData(!tutorial);
		CharacterMaster.InitCharacterMaster();
		SaveDataManager.CheckAndCreateSaveData();
		var slot = SaveDataManager.LoadSaveDataSlot(0); slot.c_info.skill_type = skill; SaveDataManager.SaveSaveDataSlot(0, slot);
		GameController.SelectInfo = new CategorySelectInfo { quiz_sel_category = type, quiz_category = 1 };
		GameController.ResultInfo = new QuizResultInfo();
		Load("QuizGame");
		if (tutorial) return;
		Next();
		Assert.Equal((int)QuizGame.SCENE.SELECTING, Game.controller.crt_sceane);
	}

	// The right (or wrong) answer's object: "maru"/"batu" under TRUE/FALSE, "1".."4" under the 4-choice buttons.
	static string Answer(bool right)
	{
		QuizGame g = Game;
		if (g.controller.quiz_sel_category == 1) return g.two_quiz.answer == right ? "maru" : "batu";
		int n = g.four_quiz.answer_num;
		return (right ? n : n % 4 + 1).ToString();
	}

	static string Icon(int i) { return GameObject.Find("history_icon_" + i).GetComponent<SpriteRenderer>().sprite.name; }

	static float Left() { return float.Parse(Text("left_time_text")); }

	// Runs the result and the next question's intro (or the total result) until answers are taken again.
	static void Next(int frames = 200)
	{
		for (int i = 0; i < frames && Game.controller.crt_sceane != (int)QuizGame.SCENE.SELECTING; i++) Host.Step();
	}

	static void UseSkill() { Tap("sukiru_ok"); Tap("btm_01"); }

	[Fact]
	public void FiveQuestionsScoreAndEndInTheResult()
	{
		Start(1);
		Tap(Answer(true), 3);                   // at once: 12 + 8
		Assert.Equal(20f, Game.controller.crt_point);
		Assert.Equal(new[] { "maru_icon", "mada_icon" }, new[] { Icon(1), Icon(2) });
		Next();
		Tap(Answer(false), 3);
		Assert.Equal(20f, Game.controller.crt_point);
		Assert.Equal("batu_icon", Icon(2));
		Next();
		Host.Frames(598);                       // half the limit gone: 12 + 4
		Tap(Answer(true), 3);
		Assert.InRange(Game.controller.crt_point, 35.9f, 36f);
		Next();
		Tap("sukiru_ok");
		Assert.True(Game.dialog.IsEnable());
		Tap("btm_02");                          // no: the skill stays
		Assert.False(Game.dialog.IsEnable());
		UseSkill();
		Assert.True(Game.skill.IsActive());
		Assert.Null(GameObject.Find("sukiru_ok"));
		Tap("character_touch_object");
		Assert.False(Game.dialog.IsEnable());   // one skill a game
		Tap(Answer(true), 3);
		Next();
		Tap(Answer(true), 70);
		Assert.Equal(new[] { "maru_icon", "batu_icon", "maru_icon", "maru_icon", "maru_icon" }, Enumerable.Range(1, 5).Select(Icon));
		var r = GameController.ResultInfo;
		Assert.InRange(r.point, 75.9f, 76f);
		Assert.True(r.is_success);
		Assert.False(r.is_full_success || r.is_perfect || r.is_unused_skill);
		Host.Frames(170);
		Assert.Equal("QuizGame", Application.loadedLevelName);
		Host.Frames(10);
		Assert.Equal("QuizResult", Application.loadedLevelName);
	}

	[Fact]
	public void RetireGoesBackToQuizSelect()
	{
		Start(1);
		Tap("ritaia");
		Assert.StartsWith("リタイアしますか？", Text("dialog_text"));
		Tap("btm_01", 4);
		Assert.Equal("QuizSelect", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void TimeOverIsAMiss(int type)
	{
		Start(type);
		Host.Frames(1205);
		Assert.Equal("00.00", Text("left_time_text"));
		Assert.Equal((byte)ANSWER_TYPE.TIME_OVER, Game.controller.user_answer_type);
		Assert.Equal(new[] { "batu_icon", "mada_icon" }, new[] { Icon(1), Icon(2) });
		Assert.Equal(0f, Game.controller.crt_point);
	}

	// Five seconds in (15 s left), the skill; a second later: the time left, the choices moved out, the question
	// replaced by the spare one (index 5); then the right answer still scores.
	[Theory]
	[InlineData(1, 1u, 14.0f, 14.5f, 0, false)]   // slower time
	[InlineData(1, 2u, 14.9f, 15.0f, 0, false)]   // stopped time
	[InlineData(1, 3u, 13.8f, 14.0f, 1, false)]   // the wrong one of ○×
	[InlineData(2, 3u, 13.8f, 14.0f, 1, false)]   // one wrong choice
	[InlineData(2, 4u, 13.8f, 14.0f, 2, false)]   // two wrong choices
	[InlineData(1, 5u, 20.0f, 20.0f, 0, true)]    // another question, its intro again
	[InlineData(2, 5u, 20.0f, 20.0f, 0, true)]
	[InlineData(1, 6u, 18.9f, 19.0f, 0, false)]   // the timer refilled
	public void SkillsTakeEffect(int type, uint skill, float leftMin, float leftMax, int removed, bool replaced)
	{
		Start(type, skill);
		Host.Frames(300);
		UseSkill();
		Host.Frames(60);
		Assert.InRange(Left(), leftMin, leftMax);
		string[] choices = type == 1 ? new[] { "maru", "batu" } : new[] { "1", "2", "3", "4" };
		Assert.Equal(removed, choices.Count(c => GameObject.Find(c).transform.position.x > 6));
		Assert.True(GameObject.Find(Answer(true)).transform.position.x < 1);
		QuizGameController c = Game.controller;
		Assert.Equal(replaced, type == 1 ? Game.two_quiz == c.GetTwoSelectQuizByIndex(5) : Game.four_quiz == c.GetFourSelectQuizByIndex(5));
		Next();
		Tap(Answer(true), 3);
		Assert.Equal("maru_icon", Icon(1));
	}

	static string Word() { var w = GameObject.Find("TUTORIAL_WINDOW(Clone)/fairy_word"); return w ? w.GetComponent<TextMesh>().text : null; }

	// Job 11: the tutorial reaches QuizGame at its first game step (as TutorialQuizSelect leaves it). Taps on nothing
	// advance the talk; the skill lesson waits for the character, then for the dialog's yes.
	[Fact]
	public void TutorialGameTeachesTheSkill()
	{
		TutorialManager.Init();
		while (TutorialManager.IsExistNextTutorial()) TutorialManager.NextTutorial();
		TutorialManager.AddQuizSelectTutorial();
		while (TutorialManager.GetMainTutorialElement().SceneName != "QuizGame") TutorialManager.NextTutorial();
		Start(1, 1, true);
		var g = GameObject.FindWithTag("GameController").GetComponent<TutorialQuizGame>();
		Assert.StartsWith("いよいよクイズ開始だよ", Word());
		Host.Frames(100);
		for (int i = 0; i < 4; i++) Tap("quiz_text");
		Assert.True(TutorialManager.IsEnd);
		Assert.Null(Word());
		Tap(g.two_quiz.answer ? "maru" : "batu", 1);
		while (g.controller.res_wait_cnt < 1.0f) Host.Step();
		Host.Hold("quiz_text");                 // held as the result's second ends: it ends once
		Assert.DoesNotContain("[Exception]", Heard(Host.Step));
		Host.Release();
		Assert.Equal(1, g.controller.crt_quiz_num);
		Host.Frames(100);
		Tap("quiz_text");
		Assert.StartsWith("はいストーップ", Word());
		for (int i = 0; i < 3; i++) Tap("quiz_text");
		Assert.StartsWith("スキルを使うには", Word());
		Tap("quiz_text");
		Assert.StartsWith("スキルを使うには", Word());
		Tap("character_touch_object");
		Assert.True(g.dialog.IsEnable());
		Assert.StartsWith("「はい」を押すと", Word());
		Tap("btm_02");
		Assert.True(g.dialog.IsEnable());       // no "no" in the lesson
		Tap("btm_01");
		Assert.True(g.skill.IsActive());
		Assert.True(TutorialManager.IsEnd);
		Assert.Null(Word());
		Tap(g.two_quiz.answer ? "maru" : "batu", 70);
		Host.Frames(100);
		Tap("quiz_text");
		Assert.StartsWith("残り時間の減少速度が", Word());
		for (int i = 0; i < 5; i++) Tap("quiz_text");
		Assert.True(TutorialManager.IsEnd);
		for (int i = 0; i < 3; i++) { Host.Frames(100); Tap(g.two_quiz.answer ? "batu" : "maru", 70); }
		Host.Frames(200);
		Assert.Equal("QuizGame", Application.loadedLevelName);   // the total result waits for its talk
		Tap("quiz_text");
		Assert.StartsWith("クイズに正解したとき", Word());
		for (int i = 0; i < 5; i++) Tap("quiz_text");
		Assert.True(TutorialManager.IsEnd);
		Host.Frames(185);
		Assert.Equal(40f, GameController.ResultInfo.point);
		Assert.Equal("QuizResult", Application.loadedLevelName);
	}
}
