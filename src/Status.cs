/*
 * Fills the status screen once at start from StatusController's character info, then each frame
 * waits for a release over the home object. SceaneAwake must run first, because it loads the
 * scene's assets and creates the controller that SceaneStart reads.
 */
using UnityEngine;

/// <summary>
/// Status scene: the character's name, the four subject levels (ParameterGraph) and the skill's name
/// and description; "home" goes back.
/// </summary>
public class Status : MainSceneBase
{
	public StatusController controller;

	protected override void SceaneAwake()
	{
		SceneAssetLoad("SCENE_STATUS");
		controller = new StatusController();
	}

	protected override void SceaneStart()
	{
		CharacterInfo info = controller.GetCharacterInfo();
		// Each lookup needs an active object of exactly this name in the loaded scene, or
		// GetComponent is called on null.
		GameObject.Find("character_name").GetComponent<TextObject3D>().SetText(info.name);
		GameObject.Find("PARAMETER").GetComponent<ParameterGraph>().SetCharacterInfo(info);
		GameObject.Find("skill_name").GetComponent<TextObject3D>().SetText(SkillMsg.GetSkillName((int)info.skill_id));
		GameObject.Find("skill_text").GetComponent<TextObject3D>().SetText(SkillMsg.GetSkillDescription((int)info.skill_id));

		SoundManager.Instance.PlayBGM(20);
		DispAdBanner(AdBannerManager.AD_BANNER_SCREEN_HEIGHT, 0);
	}

	protected override void SceaneUpdate()
	{
		if (Input.GetMouseButtonUp(0) && Common2D.GetTouchObjectName() == "home")
		{
			SoundManager.Instance.PlaySE(17);
			ChangeScene("home");
		}
	}
}
