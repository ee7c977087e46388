// Home and TutorialHome (jobs 4, 11): an object's first tap animates it and shows its help message, the second opens
// its scene; in the tutorial the steps decide which taps get through.
using UnityEngine;
using Xunit;

public class HomeTest : GameTest
{
	/// <summary>
	/// Builds the config with the tutorial played or not, the character master and a save whose
	/// slot 0 uses the given id, then resets the tutorial steps and NextSceneName before loading
	/// Home.
	/// </summary>
	static void Open(bool tutorialPlayed, uint character = 1)
	{
		EnsureBundles();
		ConfigDataManager.CheckAndCreateConfigData();
		ConfigDataManager.SetDefaultData(tutorialPlayed);
		CharacterMaster.InitCharacterMaster();
		SaveDataManager.CheckAndCreateSaveData();
		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot(0);
		slot.c_info.id = character;
		SaveDataManager.SaveSaveDataSlot(0, slot);
		TutorialManager.Init();
		GameController.NextSceneName = null;
		Load("Home");
	}

	/// <summary>
	/// A missing object counts as not shown; only an existing object with its Renderer enabled
	/// does.
	/// </summary>
	static bool Shown(string name)
	{
		GameObject g = GameObject.Find(name);
		return g != null && g.GetComponent<Renderer>().enabled;
	}

	[Theory]
	[InlineData("album", 1u, "book_n_anime_1_ssa", "QuizSelect")]
	[InlineData("sphere", 2u, "sphere_off_anime_1_ssa", "Status")]
	[InlineData("character_touch_object", 3u, "bu_01", "Gallery")]
	[InlineData("yousei", 4u, "fairy_off_anime_1_ssa", "Help")]
	public void FirstTapShowsHelpSecondOpensTheScene(string obj, uint message, string animated, string scene)
	{
		Open(true, 3);
		// Message 0 is the greeting before any tap; each object's own index comes from InlineData.
		Assert.Equal(CharacterMaster.GetCharacterHelpMessage(3, 0), Text("help_text"));
		bool before = Shown(animated);
		Tap(obj);
		// Compared against the state before the tap, because the tap toggles the animation object
		// rather than setting it one way.
		Assert.NotEqual(before, Shown(animated));
		Assert.Equal(CharacterMaster.GetCharacterHelpMessage(3, message), Text("help_text"));
		Assert.Null(GameController.NextSceneName);
		Tap(obj);
		// the book's change waits for its select animation (about 118 frames); the others change at once
		Assert.Equal(scene == "QuizSelect" ? null : scene, GameController.NextSceneName);
		// 128 frames outlast the book's roughly 118-frame animation, so every case ends with its
		// scene set.
		Host.Frames(128);
		Assert.Equal(scene, GameController.NextSceneName);
	}

	[Fact]
	public void TappingElsewhereOrAnotherObjectStartsOver()
	{
		Open(true);
		Tap("album");
		// A tap on the background cancels the album's first tap, so the next album tap is a first
		// tap again.
		Tap("Main");
		Tap("album");
		// A collider with no scene behind it: two taps on it set no scene.
		new GameObject("other").AddComponent<BoxCollider2D>();   // a touchable object that opens nothing
		Tap("other");
		Assert.True(Shown("book_n_anime_1_ssa"));
		Tap("other");
		Assert.Null(GameController.NextSceneName);
		Tap("album");
		// After the album's first tap, the sphere's tap only counts as its first: it shows message
		// 2 and sets no scene, and only the next sphere tap opens Status.
		Tap("sphere", 130);
		Assert.True(Shown("book_n_anime_1_ssa"));
		Assert.False(Shown("sphere_off_anime_1_ssa"));
		Assert.Equal(CharacterMaster.GetCharacterHelpMessage(1, 2), Text("help_text"));
		Assert.Null(GameController.NextSceneName);
		Tap("sphere");
		Assert.Equal("Status", GameController.NextSceneName);
	}

	[Fact]
	public void TutorialStepsGateTheTaps()
	{
		Open(false);
		// With the tutorial unplayed, the controller carries TutorialHome and the normal help text
		// object is absent.
		Assert.NotNull(GameObject.FindWithTag("GameController").GetComponent<TutorialHome>());
		Assert.Null(GameObject.Find("help_text"));
		const string window = "TUTORIAL_WINDOW(Clone)/";
		Assert.Equal("ダッタン", Text(window + "fairy_name"));
		Assert.True(GameObject.Find(window + "FACE_ICON/1").GetComponent<SpriteRenderer>().enabled);
		Assert.False(GameObject.Find(window + "FACE_ICON/0").GetComponent<SpriteRenderer>().enabled);
		Tap("album");
		Assert.True(Shown("book_n_anime_1_ssa"));
		// 18 talk taps on the background bring the talk to the step that asks for the book.
		for (int i = 0; i < 18; i++) Tap("Main");
		string album = "じゃあ早速、\n魔法の本をタッチしてみて";
		Assert.Equal(album, Text(window + "fairy_word"));
		// At that step a sphere tap still animates but doesn't move the talk on.
		Tap("sphere");
		Assert.Equal(album, Text(window + "fairy_word"));
		Assert.True(Shown("sphere_off_anime_1_ssa"));
		// The album tap here toggles its animation and advances the talk; after two more talk taps
		// the album ends the tutorial, and the book's animation then leads to QuizSelect.
		Tap("album");
		Assert.False(Shown("book_n_anime_1_ssa"));
		Tap("Main");
		Tap("Main");
		Tap("album");
		Assert.Null(GameObject.Find("TUTORIAL_WINDOW(Clone)"));
		Assert.True(TutorialManager.IsEnd);
		Host.Frames(130);
		Assert.Equal("QuizSelect", GameController.NextSceneName);
	}
}
