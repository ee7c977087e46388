using UnityEngine;

/// <summary>
/// Quiz select scene: a "<type>_<genre>" button (type 1 = ○×, 2 = 4-choice; genre 1..4) opens the
/// difficulty dialog, its confirm button starts QuizGame with GameController.SelectInfo set.
/// </summary>
public class QuizSelect : MainSceneBase
{
	public QuizSelectController controller;
	public QuizSelectDialog dialog;
	public CategorySelectInfo select_info;

	protected override void SceaneAwake()
	{
		SceneAssetLoad("SCENE_QUIZ_SELECT");

		controller = new QuizSelectController();
		select_info = new CategorySelectInfo();

		// The dialog finds its parts (HEADER, BUTTON_1..3, CONFIRM_BUTTON, btm_stat_on_2) by name.
		dialog = gameObject.AddComponent<QuizSelectDialog>();
		dialog.SetDialogCallBack(Confirm, Close);
		dialog.SetSlideOutCallBack(SlideOutFinish);
	}

	protected override void SceaneStart()
	{
		SoundManager.Instance.PlayBGM(20);
		DispAdBanner(AdBannerManager.AD_BANNER_SCREEN_HEIGHT, 0);
	}

	protected override void SceaneUpdate()
	{
		if (dialog.IsEnable())
		{
			// The confirm check runs first: a tap elsewhere takes the focus off the level buttons.
			dialog.DialogUpdate();
			if (dialog.CheckTouchButton())
			{
				SoundManager.Instance.PlaySE(17);
			}
			return;
		}

		if (Input.GetMouseButtonUp(0))
		{
			CheckTouchCategory(Common2D.GetTouchObjectName());
		}
	}

	public void CheckTouchCategory(string name)
	{
		if (name == "home")
		{
			SoundManager.Instance.PlaySE(17);
			ChangeScene("home");
			return;
		}

		string[] args = Common.GetStringSplitBySepareter(name, '_');
		int type, genre;
		if (args.Length != 2 || !int.TryParse(args[0], out type) || !int.TryParse(args[1], out genre))
		{
			return;
		}
		// 4-choice quizzes open with the EASY_4 condition.
		if (type == QUIZ_SELCTEGORY.SELECT_FOUR && !controller.IsOpenedDifficult((uint)GameDefine.QUIZ_SELECT_CONDITION.EASY_4))
		{
			return;
		}

		SoundManager.Instance.PlaySE(17);
		select_info.SetQuizSelCategory(type);
		select_info.SetQuizCategory(genre);

		dialog.SetDefaultStatus(type - 1);
		// The default level is focused, so the confirm button lights at once.
		dialog.CanConfirm();
		dialog.SlideReset();
		dialog.SlideInStart();
		dialog.SetEnable(true);
	}

	private void Confirm()
	{
		select_info.SetDifficult(dialog.GetTouchButtonIndex());
		GameController.SelectInfo = select_info;
		ChangeScene(SCENE.QuizGame.ToString());
	}

	private void Close()
	{
		dialog.SlideReset();
		dialog.SlideOutStart();
	}

	private void SlideOutFinish()
	{
		dialog.SetEnable(false);
	}
}
