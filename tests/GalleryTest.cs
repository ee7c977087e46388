// Gallery (job 9): icons of the unlocked characters (id 1 always) with NEW marks until seen, a bust-up on an icon's
// tap (its NEW mark cleared and saved), stills, the ADV replay dialog, home.
using UnityEngine;
using Xunit;

public class GalleryTest : GameTest
{
	/// <summary>
	/// Starts from the default config with character 2 also marked as got, so 1 and 2 show as
	/// unlocked and 3 stays behind its blind. NextSceneName is cleared so that later checks see
	/// only what the gallery sets.
	/// </summary>
	static void Open()
	{
		EnsureBundles();
		ConfigDataManager.CheckAndCreateConfigData();
		ConfigDataManager.SetDefaultData(true);
		ConfigData c = ConfigDataManager.Load();
		c.SetCharacterGetInfo(2, true);
		ConfigDataManager.Save(c);
		GameController.NextSceneName = null;
		Load("Gallery");
	}

	[Fact]
	public void IconTapShowsTheBustUpAndClearsItsNewMark()
	{
		Open();
		Assert.Null(GameObject.Find("1/ICON_BLIND"));
		Assert.NotNull(GameObject.Find("2/icon_new"));
		Assert.NotNull(GameObject.Find("3/ICON_BLIND"));
		Assert.Null(GameObject.Find("3/icon_new"));
		Tap("chr_2");
		Assert.NotNull(GameObject.Find("ADV_BU(Clone)"));
		Assert.NotNull(GameObject.Find("fade_bg"));
		// Tapping the icon clears its NEW mark at once and saves that change to the config.
		Assert.Null(GameObject.Find("2/icon_new"));
		Assert.True(ConfigDataManager.Load().GetIsShowCharacterInfoById(2));
		Tap("Main");
		Assert.Null(GameObject.Find("ADV_BU(Clone)"));
		Assert.Null(GameObject.Find("fade_bg"));
		// Reloading the scene shows that the cleared mark is read back from the saved config.
		Load("Gallery");
		Assert.Null(GameObject.Find("2/icon_new"));
		Assert.NotNull(GameObject.Find("1/icon_new"));
	}

	[Fact]
	public void StillTapsShowEachStillThenClose()
	{
		Open();
		Tap("still_2");
		Assert.Null(GameObject.Find("2/icon_new"));
		SpriteRenderer still = GameObject.Find("still(Clone)").GetComponent<SpriteRenderer>();
		// Each tap on Main moves to the next still: first still_2a, then still_2b. The third tap
		// closes the viewer, after which icons take taps again.
		Tap("Main");
		Assert.Equal("still_2a", still.sprite.name);
		Tap("Main");
		Assert.Equal("still_2b", still.sprite.name);
		Tap("Main");
		Assert.Null(GameObject.Find("still(Clone)"));
		Tap("chr_1");
		Assert.NotNull(GameObject.Find("ADV_BU(Clone)"));
	}

	[Fact]
	public void AdvReplayAsksFirstAndHomeLeaves()
	{
		Open();
		Tap("adv_op");
		Assert.Equal("このADVを閲覧しますか？", Text("DIALOG/dialog_text"));
		// No closes the dialog without choosing a scene. Yes sets the ADV to play and Gallery as
		// the scene to return to.
		Tap("dialog_no_off");
		Assert.Null(GameObject.Find("DIALOG"));
		Assert.Null(GameController.NextSceneName);
		Tap("adv_op");
		Tap("dialog_yes_off");
		Assert.Equal(new[] { "adv_op", "Gallery" }, new[] { GameController.NextSceneName, GameController.AdvNextSceneName });
		// Open runs again so that NextSceneName starts from null before home is tapped.
		Open();
		Tap("home");
		Assert.Equal("home", GameController.NextSceneName);
	}
}
