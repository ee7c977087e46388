/*
 * Runs the gallery scene as a small state machine: crt_scene indexes the scene delegate array and
 * SceaneUpdate calls one handler per frame. SceaneAwake unlocks icons for obtained characters and
 * adds a pulsing NEW mark where character info is not yet shown. Touching a character item shows
 * its bust-up, an adv item asks through the dialog whether to open that ADV scene, and a still
 * item pages through its sprites one tap at a time. The bustup field is shared by the bust-up and
 * still views, and non-null blocks a new bust-up or ADV prompt. Viewing a character clears its NEW
 * mark and saves the shown flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gallery : MainSceneBase
{
    public const string NEW_ICON_NAME = "icon_new";

    /// <summary>
    /// Values are indexes into the scene array, so their order must match the array built in
    /// SceaneAwake.
    /// </summary>
    public enum GallerySceneNum
    {
        SELECTING,
        BUSTUP_DISP,
        STILL_DISP
    }

    public delegate void ActiveScene();
    public ActiveScene[] scene;

    public uint crt_scene;

    /// <summary>
    /// Suffix taken from an adv_ item name, kept from the confirm dialog until TransitionAdvScene
    /// uses it.
    /// </summary>
    private string selectAdvName;

    public GalleryController controller;
    //. 設定データ
    public ConfigData config_data;

    public Dialog dialog;
    //. キャラアイコン
    public GameObject icon;
    /// <summary>
    /// Holds the bust-up or still object now on screen.
    /// </summary>
    public GameObject bustup;
    //. 背景
    public GameObject bustup_bg;

    // スクロール関連
    public GameObject gObjScrollGUI;
    public GameObject gObjScrollBtn;
    public bool is_page_up;

    // スチル関連
    private StillItem stillItem;
    /// <summary>
    /// Index of the next StillList sprite to show on a tap.
    /// </summary>
    private int incrementStillNumber;

    protected override void SceaneAwake()
    {
        SceneAssetLoad("SCENE_GALLERY");

        //シーンポインタ設定
        scene = new ActiveScene[]{
			new ActiveScene( Selecting ),
			new ActiveScene( BustUpDispScene ),
			new ActiveScene( DispStill ),
		};
        crt_scene = (uint)GallerySceneNum.SELECTING;

        controller = new GalleryController();
        config_data = controller.GetConfigData();

        gObjScrollGUI = GameObject.Find("SCROLL_GUI");

        //. 背景
        bustup_bg = GameObject.Find("fade_bg");
        // The dimming background stays hidden until a bust-up is shown.
        bustup_bg.SetActive(false);

        //. キャラアイコン
        icon = GameObject.Find("ICON");

        is_page_up = true;

        CheckGetCharacterAndSetEnable();
    }

    protected override void SceaneStart()
    {
        SoundManager.Instance.PlayBGM(20);

        dialog = GameObject.Find("DIALOG").GetComponent<Dialog>();
        dialog.SetText("このADVを閲覧しますか？");
        dialog.SetYesButtonText("はい");
        dialog.SetNoButtonText("いいえ");
        dialog.SetFunc(null, null);
        dialog.SetEnable(false);

        Input2D input2D = SingletonMonoBehaviour<GUICamera>.Instance.GetComponent<Input2D>();
        input2D.AddSendTarget(gameObject);

		DispAdBanner( AdBannerManager.AD_BANNER_SCREEN_HEIGHT, 0 );
    }

    /// <summary>
    /// Unlocks the icon of each obtained character, adding a GalleryItem and hiding its ICON_BLIND
    /// cover.
    /// </summary>
    public void CheckGetCharacterAndSetEnable()
    {
        List<Transform> icons = Common2D.GetChild(icon);
        List<uint> characterGetInfoList = controller.GetCharacterGetInfoList();
        // Character 1 is always treated as obtained.
        if (!characterGetInfoList.Contains(1)) characterGetInfoList.Add(1);

        // Set before the LoadPrefab call below, so the NEW prefab path is read under that root.
        ResourcesCommon.RootDir = "NotAssetBundle/";

	    for (int i = 0; i < icons.Count; i++)
	    {
	        for (int j = 0; j < characterGetInfoList.Count; j++)
	        {
                // Icon children are named by character number and looked up at index number minus
                // one, so the child named "3" must be third; for id 3 the code uses icons[2].
                int iconIndex = int.Parse(icons[i].gameObject.name);
	            if (characterGetInfoList[j] == iconIndex)
	            {
	                Common2D.AddComponentChild<GalleryItem>(icons[iconIndex - 1].gameObject);
	                GameObject.Find(icons[iconIndex - 1].gameObject.name + "/ICON_BLIND").SetActive(false);

	                // キャラ情報までは未取得
	                if (!config_data.GetIsShowCharacterInfoById((uint)iconIndex))
	                {
	                    // Only characters whose info has not been shown get a NEW mark; it is
	                    // named icon_new so DisableNewIcon can find it by path.
	                    GameObject NewIcon = (GameObject)Instantiate(ResourcesCommon.LoadPrefab("Prefabs/Scene/Gallery/icon_new"));
	                    NewIcon.name = NEW_ICON_NAME;
	                    Common2D.SetParentToObject(icons[iconIndex - 1].gameObject, NewIcon, new Vector3(0.0f, -0.4f, -1.5f));
	                    // Scales the mark to 1.1 over 0.5 seconds in a repeating loop to make it
	                    // pulse.
	                    iTween.ScaleTo(NewIcon, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCirc, "looptype", iTween.LoopType.loop));
	                }
	            }
	        }
	    }
    }

    // シーン数別更新処理

    protected override void SceaneUpdate()
    {
        // Calls the handler for the current state once per frame.
        scene[crt_scene]();
    }

    public void Selecting()
    {
        // Home touches are ignored while the dialog is open.
        if (dialog.IsEnable() == false && Input.GetMouseButtonUp(0))
        {
            CheckTouchHomeButton();
        }
    }

    // キャラ立ち絵表示
    public void BustUpDispScene()
    {
        // Any tap release closes the bust-up and its background and returns to selecting.
        if (Input.GetMouseButtonUp(0))
        {
            //シーン番号を通常に戻す
            crt_scene = (uint)GallerySceneNum.SELECTING;

			Destroy( bustup );

            //背景消去
            bustup_bg.SetActive(false);
        }
    }

    private void ItemTouchUp(GalleryItem item)
    {
        // Item names have the form kind_value: "chr_5" shows character 5's bust-up and "adv_102"
        // asks about scene adv_102.
        string[] args = Common.GetStringSplitBySepareter(item.name, '_');
        //クエスト中のダイアログ表示中は動かさない
        if (dialog.IsEnable()) return;

        // キャラ立ち絵表示
        if (args[0] == "chr")
        {
            //. キャラIDを取得する
            uint characterID = uint.Parse(args[1]);
            DispBustUp(characterID);
        }
        else if (args[0] == "adv")
        {   //. アドベンチャー見るかどうかのダイアログ表示
            DispAdvConfirm(args[1]);
        }
    }

    // キャラ立ち絵表示処理
    private void DispBustUp(uint characterId)
    {
        // A bust-up or still already on screen blocks a second one.
        if (bustup != null) return;
        //シーン番号を更新
        crt_scene = (uint)GallerySceneNum.BUSTUP_DISP;
        //Prefab取得し、シーンに追加
        bustup = controller.CreateCharacterAdvBustUp(characterId, new Vector3(0.0f, 0.0f, -3.0f));
        //. アイコンがNEWの場合は非表示にする
        DisableNewIcon(characterId);
        //. キャラ情報開放フラグをオンにする
        config_data.SetIsShowCharacterInfo(characterId, true);
        // Saved at once, in the same data CheckGetCharacterAndSetEnable reads to decide on NEW
        // marks.
        controller.SaveConfigData(config_data);

        bustup_bg.SetActive(true);

        SoundManager.Instance.PlaySE(17);
    }

    // アドベンチャーシーン見るかどうかダイアログ表示
    private void DispAdvConfirm(string advName)
    {
        // 立ち絵表示中なら戻る
        if (bustup != null) return;

        selectAdvName = advName;
        //ダイアログフラグをオンにする
        dialog.SetFunc(TransitionAdvScene, new Dialog.DialogResultFunc(DisableDialog));
        dialog.SetEnable(true);

        SoundManager.Instance.PlaySE(17);
    }

    // スチル表示
    private void ItemTouchUp(StillItem item)
    {
        // Ignored while the dialog is open or a still is already shown.
        if (dialog.IsEnable() == true || CheckScene((int)GallerySceneNum.STILL_DISP)) return;
        //. 初期化
        incrementStillNumber = 0;

        stillItem = item;
        //シーン番号を変更
        crt_scene = (uint)GallerySceneNum.STILL_DISP;

        //. キャラIDを取得する
        string[] spliter = Common.GetStringSplitBySepareter(item.name, '_');
        // The second part of the item name is the character id, as in chr_ items.
        uint characterID = uint.Parse(spliter[1]);
        //. アイコンがNEWの場合は非表示にする
        DisableNewIcon(characterID);
        //. キャラ情報開放フラグをオンにする
        config_data.SetIsShowCharacterInfo(characterID, true);
        controller.SaveConfigData(config_data);
        //アイテムの親オブジェクトのプレハブ取得
        bustup = (GameObject)Instantiate(item.StillTarget, new Vector3(0.0f, 0.0f, -3.0f), Quaternion.identity);
    }

    private void DispStill()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // With two stills, the first tap shows sprite 0, the second shows sprite 1 and the
            // third closes the view.
            if (stillItem.StillList.Count > incrementStillNumber)
            {
                bustup.GetComponent<SpriteRenderer>().sprite = stillItem.StillList[incrementStillNumber];
                ++incrementStillNumber;
            }
            else
            {
                //シーン番号を通常に戻す
                crt_scene = (uint)GallerySceneNum.SELECTING;
                Destroy(bustup);
                bustup = null;
            }
        }
    }

    private bool CheckScene(int sceneNumber)
    {
        if (crt_scene == sceneNumber) return true;
        else
        return false;
    }

    private void TransitionAdvScene()
    {
        // Builds the scene name from the stored suffix, for example "adv_" + "102".
        ChangeScene("adv_" + selectAdvName);
        GameController.AdvNextSceneName = "Gallery";
    }

    private void DisableDialog()
    {
        dialog.SetEnable(false);
    }

    public void DisableNewIcon(uint characterId)
    {
        // Finds the NEW mark by path under the icon named after the id; a missing mark is skipped.
        GameObject newIcon = GameObject.Find(characterId + "/icon_new");
        if (newIcon != null) newIcon.SetActive(false);
    }

    public void CheckTouchHomeButton()
    {
        string name = Common2D.GetTouchObjectName();
        if (name == "home")
        {
            SoundManager.Instance.PlaySE(17);
            ChangeScene("home");
        }
    }

    protected override void SceaneOnGUI()
    {
    }

    /// <summary>
    /// Down slides the scroll GUI to y = 8 and up slides it back to 0, each over 0.5 seconds.
    /// </summary>
    private void OnArrowTouchUp(bool isDown)
    {
        SoundManager.Instance.PlaySE(23);
        // ページ下げる
        if (isDown)
        {
            iTween.MoveTo(gObjScrollGUI, iTween.Hash("y", 8.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCirc));
        }
        // ページ上げる
        else 
        {
            iTween.MoveTo(gObjScrollGUI, iTween.Hash("y", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCirc));
        }   
    }
}
