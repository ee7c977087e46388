// Scene changes: Loading's fade colour and special transition (GameController's Prev/NextSceneName, as ChangeScene
// sets them) and its load of the next scene. ChangeSceneWithSsa: HomeTest (the book's animation, then QuizSelect).
using UnityEngine;
using Xunit;

public class SceneChangeTest : GameTest
{
	[Theory]
	[InlineData("DebugScene", "QuizSelect", true, true)]
	[InlineData("DebugScene", "Title", false, true)]
	[InlineData("Home", "QuizSelect", true, false)]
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
