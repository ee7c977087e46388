using UnityEngine;

/// <summary>
/// Drives an ADV scene: a tap on "skip" toggles skip mode, any other tap turns it off, the script
/// advances each frame, and its end leaves for the next scene (GameController.AdvNextSceneName).
/// GameManager adds the script by the scene's name, so each ADV scene has its class below.
/// </summary>
public class AdvSceneScript : AdvScene
{
	protected virtual string NextSceneName
	{
		get { return GameController.AdvNextSceneName; }
	}

	protected override void AdvUpdate()
	{
		if (advController.IsEnd)
		{
			ChangeScene(NextSceneName);
			return;
		}
		if (Input.GetMouseButtonUp(0) && Common2D.GetTouchObjectName() == "skip")
		{
			OnTouchSkipButton();
		}
		CheckSkipDisableAction();
		advController.UpdateAdventure();
	}
}

/// <summary>
/// The final characters' ADVs go on to the staff roll, which picks its bust-ups by this scene's
/// name and then leaves for GameController.AdvNextSceneName.
/// </summary>
public class AdvEndingScene : AdvSceneScript
{
	protected override string NextSceneName
	{
		get { return "StaffRoll"; }
	}
}

public class adv_op : AdvSceneScript {}
public class adv_102 : AdvSceneScript {}
public class adv_103 : AdvSceneScript {}
public class adv_104 : AdvSceneScript {}
public class adv_DifOp_1 : AdvSceneScript {}
public class adv_DifOp_2 : AdvSceneScript {}
public class adv_DifOp_3 : AdvSceneScript {}
public class adv_14 : AdvEndingScene {}
public class adv_15 : AdvEndingScene {}
public class adv_16 : AdvEndingScene {}
public class adv_17 : AdvEndingScene {}
