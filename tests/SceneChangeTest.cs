// Scene changes: Loading's fade colour and special transition (GameController's Prev/NextSceneName, as ChangeScene
// sets them), its load of the next scene, and ChangeSceneWithSsa.
using UnityEngine;
using Xunit;

public class SceneChangeTest : GameTest
{
	[Theory]
	[InlineData("DebugScene", "QuizSelect", true, true)]
	[InlineData("DebugScene", "Title", false, true)]
	[InlineData("Home", "QuizSelect", true, false)]
	[InlineData("QuizSelect", "Home", false, true)]
	public void LoadingPicksFadeAndHidesAnimationOnSpecialChange(string prev, string next, bool white, bool anime)
	{
		GameController.PrevSceneName = prev;
		GameController.NextSceneName = next;
		Load("loading", 1);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(white ? Color.white : Color.black, GameObject.Find("fade_bg").GetComponent<SpriteRenderer>().color);
		Assert.Equal(anime, GameObject.Find("loading00_anime_1_ssa").GetComponent<MeshRenderer>().enabled);
		Host.Step();
		Assert.Equal(next, Application.loadedLevelName);
	}

	class Probe : MainSceneBase
	{
		public void Go(string scene, GameObject ssa) { ChangeSceneWithSsa(scene, ssa); }
	}

	// The animation is shown and played once (placeholder: 60 frames at 30 fps, about 118 game frames), then ChangeScene.
	[Fact]
	public void ChangeSceneWithSsaChangesSceneWhenTheAnimationEnds()
	{
		Load("DebugScene");
		var ssa = new GameObject("home_select_anime_1_ssa");
		ssa.AddComponent<MeshRenderer>().enabled = false;
		ssa.AddComponent<SsSprite>().Pause();
		GameController.NextSceneName = null;
		new GameObject("probe").AddComponent<Probe>().Go("Status", ssa);
		Assert.True(ssa.GetComponent<MeshRenderer>().enabled);
		Host.Frames(100);
		Assert.Equal("DebugScene", Application.loadedLevelName);
		Assert.Null(GameController.NextSceneName);
		Assert.Equal("DebugScene>Loading>Status", Follow(30));
		Assert.Equal("DebugScene", GameController.PrevSceneName);
		Assert.Equal("Status", GameController.NextSceneName);
	}

	// The scenes loaded over the next frames, from the current one: "A>B>C".
	internal static string Follow(int frames, System.Action afterFirst = null)
	{
		string last = Application.loadedLevelName, seen = last;
		for (int i = 0; i < frames; i++)
		{
			Host.Step();
			if (i == 0 && afterFirst != null) afterFirst();
			if (Application.loadedLevelName != last) seen += ">" + (last = Application.loadedLevelName);
		}
		return seen;
	}
}
