/*
 * Loads the scene assets and builds an AdventureController from the serialized ids and script on
 * awake, shows the ad banner on start, and relays each phase to virtual hooks for subclasses.
 */
using UnityEngine;

public class AdvScene : MainSceneBase
{
	[SerializeField] int[] characterIds;
	[SerializeField] AdvScriptData advData;

	protected AdventureController advController;

	protected override void SceaneAwake() 
	{
		SceneAssetLoad("SCENE_ADV");

		// ゲームデータ読込
		advController = new AdventureController(characterIds, ref advData);

		AdvAwake();
	}

	protected override void SceaneStart() 
	{
		DispAdBanner (AdBannerManager.AD_BANNER_SCREEN_HEIGHT, 0);
		AdvStart ();
	}

	protected override void SceaneUpdate()
	{
		AdvUpdate ();
	}

	private bool crtTouchSkip;
	void LateUpdate()
	{
		// Reset each frame after Update, so crtTouchSkip only marks a skip-button touch from the
		// current frame, which CheckSkipDisableAction then does not treat as a cancelling click.
		this.crtTouchSkip = false;
	}

	protected void OnTouchSkipButton()
	{
		Debug.Log ("OnTouchSkipButton");
		advController.IsSkip = !advController.IsSkip;
		crtTouchSkip = true;
	}

	protected void CheckSkipDisableAction()
	{
		if (Input.GetMouseButtonUp (0) && !crtTouchSkip)
		{
			advController.IsSkip = false;
		}
	}

	protected virtual void AdvAwake () {}
	protected virtual void AdvStart () {}
	protected virtual void AdvUpdate () {}
}
