// Trial gallery (job 16): the one-button notice, then home through Loading. Layout: bundles/SceneAssets/SCENE_TRIAL_GALLERY.
using UnityEngine;
using Xunit;

public class TrialGalleryTest : GameTest
{
	[Fact]
	public void NoticeConfirmedGoesHome()
	{
		EnsureBundles();
		Load("TrialGallery");
		Assert.Equal("ギャラリーモードは\nこのバージョンでは閲覧できません！", Text("DIALOG/dialog_text"));
		Assert.Equal("確認", Text("dialog_yes_text"));
		// The notice has only the yes button.
		Assert.Null(GameObject.Find("BUTTON_NO"));
		Tap("dialog_yes_off");
		Assert.Null(GameObject.Find("DIALOG"));
		// Each frame takes one step: the first ends in Loading and the next in Home.
		Host.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		Host.Step();
		Assert.Equal("Home", Application.loadedLevelName);
	}

}
