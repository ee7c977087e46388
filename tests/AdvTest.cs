// ADV scenes (job 12): the scene's script (tests/scenes/adv_*.json) plays through AdventureController, taps advance
// it, skip plays it through, and its end leaves for GameController.AdvNextSceneName (the endings for StaffRoll).
using UnityEngine;
using Xunit;

public class AdvTest : GameTest
{
	static void Play(string adv)
	{
		EnsureBundles();
		GameController.AdvNextSceneName = "Home";
		Load(adv);
	}

	static GameObject Find(string path) { return GameObject.Find(path); }

	[Theory]
	[InlineData("adv_DifOp_1", "Home")]
	[InlineData("adv_14", "StaffRoll")]
	public void AnAdvScriptPlayedToItsEndReachesTheNextScene(string adv, string next)
	{
		Play(adv);
		Assert.Equal("ダッタン", Text("name_txt"));
		Host.Frames(60);
		Assert.Equal("難しい問題が解けるようになったよ", Text("msg_txt"));
		Tap("msg_txt", 60);
		Assert.Equal("がんばろうね", Text("msg_txt"));
		Assert.Equal(adv, Application.loadedLevelName);
		Tap("msg_txt", 5);
		Assert.Equal(next, Application.loadedLevelName);
	}

	// skip advances every frame without taps; any other tap turns it off again
	[Theory]
	[InlineData(false, "Home")]
	[InlineData(true, "adv_op")]
	public void SkipPlaysTheScriptThroughUntilAnotherTap(bool tapAgain, string scene)
	{
		Play("adv_op");
		Tap("skip");
		if (tapAgain) Tap("msg_txt");
		Host.Frames(150);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	// adv_op.json uses each command once; each takes effect when the script reaches it
	[Fact]
	public void EachCommandTakesEffectWhenTheScriptReachesIt()
	{
		Play("adv_op");
		GameObject chara = Find("CHARACTER_0");
		Transform bu = chara.transform.FindChild("BUSTUP(Clone)");
		GameObject icon = bu.FindChild("emo_icon").gameObject, next = Find("SCENE_ADV(Clone)").transform.FindChild("next_icon").gameObject;
		var face = bu.FindChild("Faces").GetComponent<CharacterFaceController>();
		Assert.Equal("ハインツ", Text("name_txt"));                                 // ChangeName
		Assert.True(chara.activeSelf);                                              // BustUpIn
		Assert.NotEqual("ここはどこだ", Text("msg_txt"));                            // Message types on
		Assert.False(next.activeSelf);
		Host.Frames(40);
		Assert.Equal("ここはどこだ", Text("msg_txt"));
		Assert.True(next.activeSelf);
		Assert.Equal(0f, chara.transform.localPosition.x);                          // BustUpMove to the centre
		Tap("msg_txt");
		Assert.Equal(1, face.CurrentFaceId);                                        // FaceChange 笑
		Assert.True(icon.GetComponent<SpriteRenderer>().enabled);                   // BustUpEmo waits for a tap
		Tap("msg_txt");
		Assert.Equal(new object[] { "女の子", 1.5f, 2, true },                      // CharaMessage: name, place, face, emotion
			new object[] { Text("name_txt"), chara.transform.localPosition.x, face.CurrentFaceId, icon.GetComponent<SpriteRenderer>().enabled });
		Tap("msg_txt");                                                             // completes the line
		Assert.Equal("たすけて", Text("msg_txt"));
		Tap("msg_txt", 40);                                                         // PlaySound, _FadeOut, ChangeBg
		Assert.False(icon.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("bgm_kintyou", SoundManager.Instance.GetComponent<AudioSource>().clip.name);
		Assert.NotNull(Find("BG/bg_forest(Clone)"));
		Color fade = Find("fade_bg").renderer.material.color;                       // black (_FadeOut), clearing (_FadeIn)
		Assert.True(fade.r == 0f && fade.a < 1f);
		Host.Frames(60);                                                            // FadeOut, FadeIn: the mask
		Assert.Contains(Host.GuiTexts, t => t.StartsWith("[texture] Default"));
		Transform shake = Find("SHAKE_IN").transform;
		Host.Frames(50);
		Assert.NotEqual(Vector3.zero, shake.localPosition);                         // Shake, then back
		Host.Frames(90);
		Assert.Equal(Vector3.zero, shake.localPosition);
		Assert.Equal(0f, bu.FindChild("Faces/bu_02").renderer.material.color.a);  // BustUpHide
		Assert.NotNull(Find("BG/still_01(Clone)"));                                 // DispStill waits for a tap
		Assert.Null(Find("AdvFloatText(Clone)"));
		Tap("msg_txt");
		Assert.Equal("ふわっ", Text("AdvFloatText(Clone)"));                         // FloatMessage waits for a tap
		Tap("msg_txt", 8);
		Assert.Equal("Home", Application.loadedLevelName);
	}
}
