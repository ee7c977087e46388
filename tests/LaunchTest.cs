// The launch through the player's path (GameManager attaches the scene's script) and the debug menu's buttons.
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTest : GameTest
{
	// A scene outside TUTORIAL_SCENE_LIST gets its own script while the tutorial is unplayed.
	[Fact]
	public void OtherSceneGetsItsOwnScriptDuringTheTutorial()
	{
		// No config is saved first, so the tutorial is unplayed, yet DebugScene still gets its own
		// script.
		Load("debugscene");
		Assert.True(TutorialManager.IsTutorial());
		Assert.Equal("DebugScene", Application.loadedLevelName);
		// Looks the component up by its type name as a string.
		Assert.NotNull(GameObject.FindWithTag("GameController").GetComponent("DebugScene"));
	}

	// A TUTORIAL_SCENE_LIST scene gets its Tutorial script until the tutorial is played; an existing config is kept.
	[Theory]
	[InlineData("home", false, "TutorialHome", "Home")]
	[InlineData("HOME", true, "Home", "TutorialHome")]
	public void TutorialSceneGetsTutorialScriptUntilPlayed(string scene, bool played, string script, string not)
	{
		// Saves a config before the load with character 5 marked got, so the last assert shows
		// launch kept it rather than creating a new one.
		var config = new ConfigData { is_play_tutorial = played };
		config.character_get_info[5] = true;
		ConfigDataManager.Save(config);
		// "home" and "HOME" both end in the scene named Home.
		Load(scene, 1);
		GameObject gc = GameObject.FindWithTag("GameController");
		Assert.Equal("Home", Application.loadedLevelName);
		// Fetched by the base type MainSceneBase so either script is found, then compared by type
		// name.
		Assert.Equal(script, gc.GetComponent<MainSceneBase>().GetType().Name);
		Assert.Null(gc.GetComponent(not));
		Assert.Equal(played, ConfigDataManager.IsPlayTutorial());
		Assert.True(ConfigDataManager.Load().character_get_info[5]);
	}

	/// <summary>
	/// Clicks a debug-menu label, runs the frames, then requires the GUI output to list that label
	/// as a button.
	/// </summary>
	static void Click(string label, int frames = 1)
	{
		Host.Click(label);
		Host.Frames(frames);
		Assert.Contains("[button] " + label, Host.GuiTexts);
	}

	[Fact]
	public void ResetButtonRestoresTheDefaultCharacterWithoutTutorial()
	{
		Load("DebugScene");
		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot(0);
		// Changes id, name and level so a reset shows in all three.
		slot.c_info.id = 5; slot.c_info.name = "X"; slot.c_info.level = 9;
		SaveDataManager.SaveSaveDataSlot(0, slot);
		Click("ゲームデータ初期化(チュートリアル無)");
		CharacterInfo info = SaveDataManager.GetCharacterInfo();
		Assert.Equal(GameDefine.DEFAULT_CHARACTER_ID, info.id);
		Assert.Equal(GameDefine.DEFAULT_CHARACTER_NAME, info.name);
		// This reset leaves the tutorial marked played and stays in DebugScene.
		Assert.True(ConfigDataManager.IsPlayTutorial());
		Assert.Equal("DebugScene", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockButtonGetsEveryCharacterButTheFirstEntry()
	{
		Load("DebugScene");
		// Entry 0 is read before the click and compared after, so the check holds whatever its
		// starting value.
		bool first = ConfigDataManager.Load().character_get_info[0];
		Click("キャラクター開放");
		bool[] got = ConfigDataManager.Load().character_get_info;
		Assert.Equal((int)GameDefine.MAX_CHARACTER, got.Length);
		Assert.Equal(first, got[0]);
		Assert.All(got.Skip(1), Assert.True);
	}

	[Fact]
	public void HighScoreButtonTogglesTheModeWithAPopup()
	{
		// isHighScoreMode is static, so it is set off first and restored in finally to keep other
		// tests from seeing it on.
		ConfigDataManager.isHighScoreMode = false;
		try
		{
			Load("DebugScene");
			Click("高得点モード切り替え");
			Assert.True(ConfigDataManager.isHighScoreMode);
			// The popup is a clone of dialog_text: the clone is shown while the original stays
			// hidden.
			GameObject popup = GameObject.Find("dialog_text(Clone)");
			Assert.Equal("ONになりました", popup.GetComponent<TextMesh>().text);
			Assert.True(popup.GetComponent<MeshRenderer>().enabled);
			Assert.False(GameObject.Find("dialog_text").GetComponent<MeshRenderer>().enabled);
			Host.Frames(61);
			// Unity's overloaded == treats a destroyed object as null, so this checks that the
			// clone is gone after 61 frames where Assert.Null would not.
			Assert.True(popup == null);
			Click("高得点モード切り替え");
			Assert.False(ConfigDataManager.isHighScoreMode);
			Assert.Equal("OFFになりました", Text("dialog_text(Clone)"));
		}
		finally { ConfigDataManager.isHighScoreMode = false; }
	}

	// Each button's message names its handler: the scenes gone through and the previous scene recorded.
	[Theory]
	[InlineData("タイトルへ", "DebugScene>Loading>Title", "DebugScene", "Title")]
	[InlineData("ホームに戻る", "DebugScene>Loading>Home", "DebugScene", "Home")]
	public void MenuButtonsChangeScene(string label, string scenes, string prev, string next)
	{
		Load("DebugScene");
		GameController.NextSceneName = null;
		Host.Click(label);
		// The expected string joins the scenes passed through with ">", and the callback asserts
		// the previous and next scene names.
		Assert.Equal(scenes, SceneChangeTest.Follow(3, () =>
		{
			Assert.Equal(prev, GameController.PrevSceneName);
			Assert.Equal(next, GameController.NextSceneName);
		}));
	}
}
