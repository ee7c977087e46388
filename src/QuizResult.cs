using UnityEngine;

/// <summary>
/// Quiz result scene: QuizResultController adds the experience (and saves it) when built; the scene
/// shows the points, runs the level-up bars, shows an evolution, then a tap goes home, through the
/// ending ADV after the final evolution, or through the difficulty unlock ADV when one is still unseen.
/// </summary>
public class QuizResult : MainSceneBase
{
	protected enum RESULT_SCENE : byte
	{
		POINT,
		LEVEL_UP,
		REVOLUTION,
		END,
	}

	public QuizResultController controller;
	public ParameterGraph graph;

	public uint subject;
	public uint end_level;
	public float end_ratio;

	protected override void SceaneAwake()
	{
		SceneAssetLoad("SCENE_QUIZ_RESULT");

		// The graph starts from the saved state before this result is added.
		graph = GameObject.Find("PARAMETER").GetComponent<ParameterGraph>();
		graph.SetCharacterInfo(SaveDataManager.GetCharacterInfo());

		controller = new QuizResultController(GameController.ResultInfo);
		subject = (uint)controller.select_info.GetQuizCategory();

		CharacterInfo info = controller.character_info;
		end_level = CharacterLogic.GetSubjectLevelBySubjectNumber(info, subject);
		float next_exp = CharacterLogic.GetNextExp(end_level);
		end_ratio = (next_exp > 0) ? CharacterLogic.GetSubjectExp(info, subject) / next_exp : 1.0f;
	}

	protected override void SceaneStart()
	{
		GameObject.Find("point_text").GetComponent<TextObject3D>().SetText(((int)controller.result_info.Point).ToString());
		GameObject.Find("exp_text").GetComponent<TextObject3D>().SetText(Mathf.Floor(controller.CalcGetExpPoint()).ToString("F0"));

		SoundManager.Instance.PlayBGM(20);
		DispAdBanner(AdBannerManager.AD_BANNER_SCREEN_HEIGHT, 0);
	}

	protected override void SceaneUpdate()
	{
		switch ((RESULT_SCENE)controller.crt_sceane)
		{
		case RESULT_SCENE.POINT:
			// The points stay alone for a second.
			controller.timer += Time.deltaTime;
			if (controller.timer >= 1.0f)
			{
				controller.crt_sceane = (byte)RESULT_SCENE.LEVEL_UP;
			}
			break;
		case RESULT_SCENE.LEVEL_UP:
			if (graph.UpdateLengthByLevelUpCount(controller.level_up_count, subject, end_ratio))
			{
				SoundManager.Instance.PlaySE((uint)GameDefine.CLIP_INDEX.SE_LVUP);
			}
			if (graph.IsLevelUpAnimationEnd(subject, end_level, end_ratio))
			{
				controller.crt_sceane = (byte)(controller.IsRevolution() ? RESULT_SCENE.REVOLUTION : RESULT_SCENE.END);
			}
			break;
		case RESULT_SCENE.REVOLUTION:
			// The evolved character's bust-up is shown over the result.
			controller.CreateCharacterAdvBustUp(controller.GetRevolutionCharacterId(), new Vector3(0.0f, 0.0f, -3.0f));
			SoundManager.Instance.PlaySE((uint)GameDefine.CLIP_INDEX.SE_MGROW);
			controller.crt_sceane = (byte)RESULT_SCENE.END;
			break;
		case RESULT_SCENE.END:
			if (Input.GetMouseButtonUp(0))
			{
				SoundManager.Instance.PlaySE(17);
				Leave();
			}
			break;
		}
	}

	protected virtual void Leave()
	{
		// The final evolution leaves for the ending ADV of the character reached (then the staff roll);
		// otherwise an unseen difficulty unlock ADV plays on the way home.
		string adv_name = controller.IsLastRevolution()
			? controller.GetRevolutionCharacterId().ToString()
			: AdventureController.GetUnopenedAdvName(controller.GetSelectCondition());
		if (adv_name != string.Empty)
		{
			GameController.AdvNextSceneName = SCENE.Home.ToString();
			ChangeScene("adv_" + adv_name);
			return;
		}
		ChangeScene(SCENE.Home.ToString());
	}
}
