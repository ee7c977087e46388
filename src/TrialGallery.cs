/*
 * Shows a notice dialog as soon as this scene starts. Confirming it calls ReturnHome, which
 * changes scene and hides the dialog.
 */
using UnityEngine;


public class TrialGallery : MainSceneBase
{
    public Dialog      dialog;

    public TrialGallery()
    {
    }

    protected override void SceaneAwake()
    {
        SceneAssetLoad("SCENE_TRIAL_GALLERY");
    }

    protected override void SceaneStart()
    {
        this.dialog = GameObject.Find("DIALOG").GetComponent<Dialog>();
        this.dialog.SetText("ギャラリーモードは\nこのバージョンでは閲覧できません！");
        this.dialog.SetYesButtonText("確認");
        this.dialog.SetFunc(ReturnHome, null);
        this.dialog.SetEnable(true);
        // With the No button disabled, the confirm button and its ReturnHome callback are the only
        // way out of the dialog.
        this.dialog.SetNoButtonEnable(false);
    }

    protected override void SceaneUpdate()
    {
        if(this.dialog.IsEnable() == true) {
        }
    }

    protected override void SceaneOnGUI()
    {
    
    }

    public void ReturnHome()
    {
        ChangeScene("home");
        dialog.SetEnable(false);
    }
}
