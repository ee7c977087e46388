// Sound (job 19): BGM and SE by clip index; one SoundManager kept across scenes, a scene's second one destroyed.
// The engine prints what it plays ("[sound] clip").
using UnityEngine;
using Xunit;

public class SoundTest : GameTest
{
	[Fact]
	public void OneSoundManagerPlaysAcrossScenes()
	{
		EnsureBundles();
		GameController.PrevSceneName = "adv_14";
		GameController.AdvNextSceneName = "TrialGallery";
		Assert.Contains("[sound] bgm_title loop", Heard(() => Load("StaffRoll")));
		SoundManager first = SoundManager.Instance;
		Tap("bg_anchor", 4);
		Assert.Equal("TrialGallery", Application.loadedLevelName);
		Assert.True(first != null);
		Assert.Same(first, SoundManager.Instance);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundManager>());
		Assert.Contains("[sound] se_touch", Heard(() => Tap("dialog_yes_off")));
	}

	[Fact]
	public void BgmRestartsOnlyForAnotherIndex()
	{
		SoundManager sound = SoundManager.Instance;
		string heard = Heard(() => { sound.PlayBGM(22); sound.PlayBGM(22); sound.PlaySE(2); sound.PlayBGM(20); sound.StopSound(); sound.PlayBGM(20); });
		Assert.Equal("[sound] bgm_title loop\n[sound] se_cancel\n[sound] bgm_home loop\n[sound] bgm_home loop\n", heard.Replace("\r", ""));
		Assert.Equal("bgm_home", sound.GetComponent<AudioSource>().clip.name);
	}
}
