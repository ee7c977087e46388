// Staff roll (job 13): the staff texts and bust-ups of the ending's set, FadeCamera's fades between them, then
// GameController.AdvNextSceneName; reached by the debug menu's buttons. Data: scenes/StaffRoll*, CharacterAssets/14..17.
using System.Globalization;
using UnityEngine;
using Xunit;

public class StaffRollTest : GameTest
{
	static string Sprite(string path) { Sprite s = GameObject.Find(path).GetComponent<SpriteRenderer>().sprite; return s == null ? null : s.name; }

	// The fade mask's alpha as drawn in the last frame (0 when not drawn).
	static float Mask()
	{
		string t = Host.GuiTexts.Find(s => s.StartsWith("[texture] Default "));
		return t == null ? 0f : float.Parse(t.Substring(t.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture);
	}

	[Fact]
	public void DebugButtonRollsStaffWithFadesThenLeaves()
	{
		EnsureBundles();
		Load("DebugScene");
		Host.Click("スタッフロール 芸能");
		Host.Frames(3);
		Assert.Equal("StaffRoll", Application.loadedLevelName);
		Assert.Equal("企画・開発\nクイズ妖精チーム", Text("text_anchor"));
		Assert.Equal("staff_bg0", Sprite("bg_anchor"));
		Assert.Equal("adv_bu_17", Sprite("bustup_anchor/ADV_BU(Clone)"));
		Assert.Equal(Color.gray, GameObject.Find("bustup_anchor/ADV_BU(Clone)").GetComponent<SpriteRenderer>().color);
		Assert.Equal(0f, Mask());
		Host.Frames(268);  // 4 s shown, then half of the 1 s fade-out: the text is kept under the mask
		Assert.InRange(Mask(), 0.3f, 0.7f);
		Assert.Equal("企画・開発\nクイズ妖精チーム", Text("text_anchor"));
		Host.Frames(40);   // the fade-out ended: the next staff (a still: it replaces the background) fades in
		Assert.Equal("Special Thanks\nあなた", Text("text_anchor"));
		Assert.Equal("adv_bu_17", Sprite("bg_anchor"));
		Assert.Equal(0, GameObject.Find("bustup_anchor").transform.childCount);
		Assert.InRange(Mask(), 0.1f, 0.9f);
		Host.Frames(290);  // fade-in and 4 s: no staff left
		Assert.Equal("StaffRoll", Application.loadedLevelName);
		Host.Frames(15);
		Assert.Equal("Gallery", Application.loadedLevelName);
	}

	// Each ending ADV (the previous scene) has its bust-up set (a button's: above); none (started from TIPS) gives the anime one.
	[Fact]
	public void WithoutPreviousSceneTheAnimeSetIsShown()
	{
		EnsureBundles();
		GameController.PrevSceneName = null;
		Load("StaffRoll");
		Assert.Equal("StaffRoll", Application.loadedLevelName);
		Assert.Equal("adv_bu_14", Sprite("bustup_anchor/ADV_BU(Clone)"));
	}

	[Fact]
	public void TapLeavesAtOnceForTheAdvNextScene()
	{
		EnsureBundles();
		GameController.PrevSceneName = "adv_16";
		GameController.AdvNextSceneName = "Title";
		Load("StaffRoll");
		Tap("bg_anchor", 3);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Title", GameController.NextSceneName);
		Host.Step();
		Assert.Equal("Title", Application.loadedLevelName);
	}
}
