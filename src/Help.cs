/*
 * Shows numbered help topics; tapping one opens a sheet with its text. Topic 5 is paged policy
 * text, with next and previous arrows and a page counter. A data reset button opens a two-step
 * dialog that asks for confirmation, then whether to skip the tutorial, and each answer resets
 * config and save data differently. SceaneUpdate ignores input while the dialog is open, checks
 * topic, home and reset touches while the sheet is closed, and handles growth, close and paging
 * while it is open.
 */
using UnityEngine;

public class Help : MainSceneBase
{
    public StatusController controller;
    // 説明するページを指定する
    public int help_num;

    public Dialog dialog;
    public GameObject sheet;

    // ページャ
    public GameObject pager;
    public GameObject pager_next;
    public GameObject pager_prev;
    public TextObject3D page_num_left;
    public TextObject3D page_num_right;
    /// <summary>
    /// Zero-based policy page; the counter shows page_num + 1.
    /// </summary>
    public int page_num;

    /// <summary>
    /// Selects which touch checks SceaneUpdate runs.
    /// </summary>
    public bool is_active_sheet;

    public TextObject3D[] help_title;
    public TextObject3D sheet_text;

    protected override void SceaneAwake()
    {
        /// リソースファイルのロード
        SceneAssetLoad("SCENE_HELP");

        dialog = GameObject.Find("DIALOG").GetComponent<Dialog>();
        dialog.SetText("プレイデータを初期化しますか？\n※この操作は元に戻せません！");
        dialog.SetYesButtonText("はい");
        dialog.SetNoButtonText("いいえ");
		dialog.SetFunc(PlayDataInitYesFunc, PlayDataInitNoFunc);
        dialog.SetEnable(false);

        // The sheet starts at 0.75 scale so it grows to full size each time it opens.
        sheet = GameObject.Find("HELP_SHEET");
        // 縮小させた状態で設置
        sheet.transform.localScale = new Vector3(0.75f, 0.75f, 0.5f);

        // ページャ
        pager = GameObject.Find("PAGER");
        pager_next = GameObject.Find("next");
        pager_prev = GameObject.Find("prev");
        page_num = 0;
    }

    protected override void SceaneStart()
    {
		InitText() ;
		DispAdBanner( AdBannerManager.AD_BANNER_SCREEN_HEIGHT, 0 );
		sheet.SetActive(false);
    }

    protected override void SceaneUpdate()
    {
        // While the dialog is open, every touch check is skipped.
        if (dialog.IsEnable()) return;

        if (!is_active_sheet)
        {
            CheckTouchHelpButton();
            CheckHomeButton();
            CheckTouchDataInitButton();
        }
        else 
        {
            // Grows the sheet from 0.75 to 1.0 over 0.4 seconds.
            iTween.ScaleTo(sheet, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.4f, "easetype", iTween.EaseType.easeOutCirc));
            ChecksheetCloseButton();
            
            //ポリシーの時はページャ切り替え処理を実行
            if (help_num == 5)
                ChecksheetPagerButton();
        }
    }

    protected override void SceaneOnGUI()
    {
    }

    protected override void SceaneOnDestroy()
    {
    }

    /// <summary>
    /// ホームボタン押下
    /// </summary>
    public void CheckTouchHomeButton()
    {
        if (Input.GetMouseButtonUp(0))
        {
            string name = Common2D.GetTouchObjectName();
            if (name == "home")
            {
                SoundManager.Instance.PlaySE(17);
                ChangeScene("home");
            }
        }
    }

    public void CheckTouchHelpButton()
    {
		if( Input.GetMouseButtonUp( 0 ) )
		{
	        string name = Common2D.GetTouchObjectName();
	        // Any other touched name is taken as a topic number, so every other touchable object
	        // must be named by an integer for int.Parse to succeed.
	        if (name != "home" && name != "null" && name != "btn_data_init")
	        {
				help_num = int.Parse(name);

	            sheet_text.SetText(HelpMsg.GetContent(help_num));
	            is_active_sheet = true;
	            sheet.SetActive(true);
	            page_num = 0;
                
                // The policy topic replaces the plain text with page 0, shows next and hides prev.
                if(help_num == 5)
                {
                    pager.SetActive(true);
                    sheet_text.SetText(HelpMsg.GetPolicyContentByPageNum(0));
                    page_num_left.SetText("1");
                    pager_next.SetActive(true);
                    pager_prev.SetActive(false);
                }
                else
                {
                    pager.SetActive(false);
                }

	            SoundManager.Instance.PlaySE(17);
	        }
		}
    }

    public void CheckTouchDataInitButton()
    {
        if (Input.GetMouseButtonUp(0))
        {
            string name = Common2D.GetTouchObjectName();
            if (name == "btn_data_init")
            {
                dialog.SetEnable(true);
                SoundManager.Instance.PlaySE(17);
            }
        }
    }

    // 説明シートを閉じるボタンを押下したかどうかをチェック
    public void ChecksheetCloseButton()
    {
        if (Input.GetMouseButtonUp(0))
        {
            string name = Common2D.GetTouchObjectName();
            if (name == "close")
            {
                is_active_sheet = false;
                sheet.SetActive(false);
                // Stops the grow tween and restores the small scale, so the next open animates
                // again.
                iTween.Stop(sheet);
                // 再び小さな状態で設置させる
                sheet.transform.localScale = new Vector3(0.75f, 0.75f, 0.5f);
                SoundManager.Instance.PlaySE(17);
            }
        }
    }

    /// <summary>
    /// ページャボタンのイベント取得処理
    /// </summary>
    public void ChecksheetPagerButton()
    {
        if (Input.GetMouseButtonUp(0))
        {
            string name = Common2D.GetTouchObjectName();
            if (name == "next")
            {
                // Page stays within 0 to max - 1; with 3 pages, next on page 2 keeps page 2.
                page_num = page_num == HelpMsg.GetPolicyMaxPage() - 1 ? page_num : ++page_num;
                SoundManager.Instance.PlaySE(17);
            }
            else if (name == "prev")
            {
                page_num = page_num > 0 ? --page_num : 0;
                SoundManager.Instance.PlaySE(17);
            }

            //. ページャの表示にあわせてオブジェクトの表示切替
            bool isLastPage = page_num == HelpMsg.GetPolicyMaxPage() - 1 ? true : false;
            pager_next.SetActive(!isLastPage);
            bool isFirstPage = page_num <= 0 ? true : false;
            pager_prev.SetActive(!isFirstPage);
            page_num_left.SetText((page_num + 1).ToString());

            sheet_text.SetText(HelpMsg.GetPolicyContentByPageNum(page_num));
        }
    }

    /// <summary>
    /// ホームボタンが押されたかどうかチェック
    /// </summary>
    public void CheckHomeButton()
    {
        if (Input.GetMouseButtonUp(0))
        {
            string name = Common2D.GetTouchObjectName();
            if (name == "home")
            {
                SoundManager.Instance.PlaySE(17);
                ChangeScene("home");
            }
        }
    }

    // メッセージ取得
    public void InitText()
    {
        // Six title slots, TITLE_0 to TITLE_5, each filled with its topic title.
        help_title = new TextObject3D[6];
        for (int i = 0; i < help_title.Length; ++i)
        {
            help_title[i] = GameObject.Find("TITLE_" + i).GetComponent<TextObject3D>();
            help_title[i].SetText(HelpMsg.GetHelpTitle(i));

        }
        page_num_left = GameObject.Find("page_num_left").GetComponent<TextObject3D>();
        page_num_right = GameObject.Find("page_num_right").GetComponent<TextObject3D>();
        // The right counter shows the total number of policy pages.
        page_num_right.SetText(HelpMsg.GetPolicyMaxPage().ToString());

        sheet_text = GameObject.Find("sheet_text").GetComponent<TextObject3D>();
    }

	public void PlayDataInitYesFunc()
	{
		// The same open dialog is reused for the second question by swapping its text and
		// callbacks.
		dialog.SetFunc( IsTutorialSkipYesFunc, IsTutorialSkipNoFunc );
		dialog.SetText( "チュートリアルをスキップしますか？", false );
	}

	public void PlayDataInitNoFunc()
	{
		dialog.SetEnable(false);
	}

	public void IsTutorialSkipYesFunc()
	{
		// Skipping the tutorial resets config with true and goes to Home.
		ConfigDataManager.SetDefaultData(true);
		SaveDataManager.SetDefaultData();
		ChangeScene("Home");
	}
	
	public void IsTutorialSkipNoFunc()
	{
		// Without the skip, config is reset with false, the tutorial is reinitialized and the
		// scene goes to Title.
		ConfigDataManager.SetDefaultData(false);
		SaveDataManager.SetDefaultData();
		TutorialManager.Init();
		ChangeScene("Title");
	}
}
