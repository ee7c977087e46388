/*
 * Shows a debug menu of full-width buttons and runs the method each button names. SceaneAwake
 * fills guiList with GUIElement entries, each holding a rectangle in screen ratios, a label and a
 * method name. Every OnGUI call, DrawGUI stacks the buttons top to bottom, converts each rectangle
 * to pixels and dispatches a clicked button's name through SendMessage. The handlers reset save
 * and config data, flip high-score mode, switch scenes, unlock characters or start the staff roll
 * after setting the static scene-name fields on GameController.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugScene : MainSceneBase
{
    /// <summary>
    /// marginTop is both the first button's top edge and the gap between buttons, as a fraction of
    /// screen height; defBtnHeight is each button's height in the same units.
    /// </summary>
    const float marginTop = 0.01f;
    const float defBtnHeight = 0.1f;
    /// <summary>
    /// List order is both draw order and vertical order, and DrawGUI rewrites the y of every entry
    /// after the first.
    /// </summary>
    List<GUIElement> guiList;

    protected override void SceaneAwake()
    {
        // The y of 0.05 given to every entry after the first is replaced by the stacked position
        // on the first draw; each third argument must match a method name in this class, because
        // DrawGUI dispatches by that string.
        guiList = new List<GUIElement>();

        guiList.Add(new GUIElement(new Rect(0.05f, marginTop, 0.9f, defBtnHeight), "ゲームデータ初期化(チュートリアル無)", "ResetGameData"));
        guiList.Add(new GUIElement(new Rect(0.05f, 0.05f, 0.9f, defBtnHeight), "高得点モード切り替え", "SetHighScoreMode"));
        guiList.Add(new GUIElement(new Rect(0.05f, 0.05f, 0.9f, defBtnHeight), "タイトルへ", "ReturnTitle"));
        guiList.Add(new GUIElement(new Rect(0.05f, 0.05f, 0.9f, defBtnHeight), "ホームに戻る", "ReturnHome"));
        guiList.Add(new GUIElement(new Rect(0.05f, 0.05f, 0.9f, defBtnHeight), "キャラクター開放", "CharacterOpen"));
		guiList.Add(new GUIElement(new Rect(0.05f, 0.05f, 0.9f, defBtnHeight), "スタッフロール アニメ", "StaffRoll_Anime"));
		guiList.Add(new GUIElement(new Rect(0.05f, 0.05f, 0.9f, defBtnHeight), "スタッフロール 学問", "StaffRoll_Study"));
		guiList.Add(new GUIElement(new Rect(0.05f, 0.05f, 0.9f, defBtnHeight), "スタッフロール スポーツ", "StaffRoll_Sports"));
		guiList.Add(new GUIElement(new Rect(0.05f, 0.05f, 0.9f, defBtnHeight), "スタッフロール 芸能", "StaffRoll_Entertaiment"));

    }
	
    /// <summary>
    /// Each button after the first is placed right below the one before it: y = 0.01, then 0.01 +
    /// 0.1 + 0.01 = 0.12, then 0.23, so the ninth button sits at 0.89 and ends at 0.99 of the
    /// screen height.
    /// </summary>
    void DrawGUI(){
        for(int i =0;i<guiList.Count;i++){
            // For the first button the previous index clamps to 0 and its rect is left alone, so
            // it keeps y = marginTop.
            int index = i - 1;
            if (index < 0) index = 0;
            else
            {
                // 前のリストから計算
                Rect rect = guiList[i].rect;
                rect.y = guiList[index].rect.y + guiList[index].rect.height + marginTop;
                // The new position is written back, so the next iteration reads this button's
                // updated bottom edge and later frames recompute the same values.
                guiList[i].rect = rect;
            }

            // The rect is converted from ratios to pixels on every call, so the layout follows the
            // current screen size.
            if (GUI.Button(AjustScreenByRatio(guiList[i].rect), guiList[i].title))
            {
                // SendMessage calls the method named in msg on this GameObject's components;
                // DontRequireReceiver means a name with no matching method raises no error.
                this.SendMessage(guiList[i].msg, 0, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    /// <summary>
    /// Stores "Debug" in GameController.AdvNextSceneName, the same field the staff-roll handlers
    /// set to choose the following scene, then switches to adv_op; the other ShowAdv methods differ
    /// only in the scene they load.
    /// </summary>
    void ShowAdv_OP()
    {
        GameController.AdvNextSceneName = "Debug";
        ChangeScene("adv_op");
    }

    void ShowAdv_102()
    {
        GameController.AdvNextSceneName = "Debug";
        ChangeScene("adv_102");
    }
    void ShowAdv_103()
    {
        GameController.AdvNextSceneName = "Debug";
        ChangeScene("adv_103");
    }
    void ShowAdv_104()
    {
        GameController.AdvNextSceneName = "Debug";
        ChangeScene("adv_104");
    }

    void OnGUI()
    {
        DrawGUI();
    }

    /// <summary>
    /// Scales a ratio rect to pixels, for example (0.05, 0.12, 0.9, 0.1) on a 1080 x 1920 screen
    /// gives (54, 230.4, 972, 192).
    /// </summary>
    protected Rect AjustScreenByRatio(Rect guiRect){
        Rect rect;

        float x = guiRect.x * Screen.width;
        float y = guiRect.y * Screen.height;
        float width = guiRect.width * Screen.width;
        float height = guiRect.height * Screen.height;

        rect = new Rect(x, y, width, height);

        return rect;
    }

    /// <summary>
    /// Resets config with false, then save data, then goes to Title; Help.cs takes the same false
    /// reset on the path where the tutorial is not skipped.
    /// </summary>
    void ResetGameDataOnTutorial()
    {
        ConfigDataManager.SetDefaultData(false);
        SaveDataManager.SetDefaultData();
        ChangeScene("Title");
    }

    /// <summary>
    /// Resets config with true and save data but stays in this scene; true matches the reset
    /// Help.cs does when the tutorial is skipped.
    /// </summary>
    void ResetGameData()
    {
        ConfigDataManager.SetDefaultData(true);
        SaveDataManager.SetDefaultData();
    }

    void SetHighScoreMode()
    {
        // Flips the flag in memory, then shows "ON" or "OFF" text for the new state.
        ConfigDataManager.isHighScoreMode = (ConfigDataManager.isHighScoreMode) ? false : true;
        PopUpDialog((ConfigDataManager.isHighScoreMode) ? "ONになりました" : "OFFになりました");
    }

    void ReturnTitle()
    {
        ChangeScene("Title");
    }
    void ReturnHome()
    {
        ChangeScene("Home");
    }

    void CharacterOpen()
    {
        // 全キャラクター解放
        ConfigData configData = ConfigDataManager.Load();
        // The loop starts at 1, so entry 0 keeps its stored value; the whole config is loaded,
        // changed and saved back as one object.
        for (int i = 1; i < configData.character_get_info.Length; ++i)
        {
            configData.character_get_info[i] = true;
        }
        ConfigDataManager.Save(configData);
    }

	// スタッフロール読み込み(アニメ)
    void StaffRoll_Anime()
    {
        // The four StaffRoll handlers differ only in the adv_ name put in PrevSceneName; both
        // fields are static on GameController, so they remain set across the scene load.
        Application.LoadLevel("StaffRoll");

		GameController.PrevSceneName = "adv_14";// 前のシーンはアニメADV
		GameController.AdvNextSceneName = "Gallery";// 終了後はギャラリーに遷移
    }
	
	// スタッフロール読み込み(学問)
    void StaffRoll_Study()
    {
        Application.LoadLevel("StaffRoll");

		GameController.PrevSceneName = "adv_15";// 前のシーンは学問ADV
		GameController.AdvNextSceneName = "Gallery";// 終了後はギャラリーに遷移
    }
	
	// スタッフロール読み込み(スポーツ)
    void StaffRoll_Sports()
    {
        Application.LoadLevel("StaffRoll");

		GameController.PrevSceneName = "adv_16";// 前のシーンはスポーツADV
		GameController.AdvNextSceneName = "Gallery";// 終了後はギャラリーに遷移
    }
	
	// スタッフロール読み込み(芸能)
    void StaffRoll_Entertaiment()
    {
        Application.LoadLevel("StaffRoll");

		GameController.PrevSceneName = "adv_17";// 前のシーンは芸能ADV
		GameController.AdvNextSceneName = "Gallery";// 終了後はギャラリーに遷移
    }

    private void PopUpDialog(string msg)
    {
        // Clones the scene object named dialog_text and enables the renderer on the clone only,
        // leaving the original untouched; each call makes its own clone, removed one second later.
        GameObject dialog = (GameObject)Instantiate(GameObject.Find("dialog_text"));
        dialog.GetComponent<MeshRenderer>().enabled = true;
        TextMesh textObj = dialog.GetComponent<TextMesh>();
        textObj.text = msg;

        Destroy(dialog, 1.0f);
    }

}
/// <summary>
/// Holds one debug button: rect in screen ratios, title as its label and msg as the method name
/// DrawGUI sends; rect is a public field because DrawGUI rewrites its y.
/// </summary>
public class GUIElement{
    public Rect rect;
    public string title;
    public string msg;
    public GUIElement(Rect rect, string title, string msg)
    {
        this.rect = rect;
        this.title = title;
        this.msg = msg;
    }
}
