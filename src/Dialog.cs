/*
 * Runs a yes/no dialog built from child objects: Awake finds the background, both buttons and the
 * text objects by name, so the prefab must contain them. Callers set callbacks with SetFunc, set
 * the text with SetText and show or hide the dialog with SetEnable. On each frame, Update checks
 * for a released click on a button, plays a sound and calls the matching callback. It then
 * reapplies two iTween scale animations, one that grows the dialog and one that pulses the
 * background.
 */
using UnityEngine;
using System.Collections;
using System;

public class Dialog : MonoBehaviour
{
    public const int MaxMessageLineString = 16;

    private const float ScaleMin = 0.75f;
    private const float ScaleMax = 1f;
    private const float LocalZPos = 1f;
    private const float IntervalTime = 0.4f;
    private const float ScaleBgMax = 1.025f;
    private const float BgIntervalTime = 1f;

    /// <summary>
    /// These are indices into SoundManager.clip_name_list: 17 is "se_touch" and 2 is "se_cancel".
    /// </summary>
    private const uint SE_TOUCH = 17;
    private const uint SE_CANCEL = 2;

    public delegate void DialogResultFunc();
	private GameObject gObjBg;
    private GameObject gObjYesBtnParent;
    private GameObject gObjNoBtnParent;
    private CButton yes_btn;
    private CButton no_btn;
	private GameObject gObjText;
	private GameObject yes_btn_text;
	private GameObject no_btn_text;
	/// <summary>
	/// Indexed by Common.YesNo values; SetFunc must fill both slots before a button is clicked,
	/// because Update invokes them directly.
	/// </summary>
	public DialogResultFunc[] funcs;

    private Hashtable[] anim_param;
    private uint param_index;

	public void Awake()
	{
		gObjBg = this.gameObject.transform.FindChild("BG").gameObject;
		gObjYesBtnParent = this.gameObject.transform.FindChild("BUTTON_YES").gameObject;
		gObjNoBtnParent = this.gameObject.transform.FindChild("BUTTON_NO").gameObject;

        // Text Object
        yes_btn_text = gObjYesBtnParent.transform.FindChild("dialog_yes_text").gameObject;
        no_btn_text = gObjNoBtnParent.transform.FindChild("dialog_no_text").gameObject;

        //Dialog's button
        yes_btn = gObjYesBtnParent.GetComponent<CButton>();
        no_btn = gObjNoBtnParent.GetComponent<CButton>();

        gObjText = this.gameObject.transform.FindChild("dialog_text").gameObject;

		funcs = new DialogResultFunc[2];

        anim_param = new Hashtable[2];
        SetAnimationParam();
        param_index = 0;
	}

	public void Update()
	{
        if (Input.GetMouseButtonUp(0))
        {
            String buttonName = Common2D.GetTouchObjectName();
            // Common2D reports that no object was touched with the string "null", not with a null
            // reference.
            if(buttonName != "null")
            {
                if (buttonName == yes_btn.GetOffButtonName()) 
                {
                    SoundManager.Instance.PlaySE(SE_TOUCH);
                    funcs[(uint)Common.YesNo.Yes]();
                    yes_btn.SetDispEnable(true);
                }
                else if (buttonName == no_btn.GetOffButtonName()) 
                {
                    SoundManager.Instance.PlaySE(SE_CANCEL);
                    funcs[(uint)Common.YesNo.No]();
                    no_btn.SetDispEnable(true);
                }
            }
        }

        // Applied every frame with fixed parameters: the dialog scales toward 1 over 0.4 s with
        // easeOutCirc, and the background ping-pongs toward 1.025 over 1 s.
        iTween.ScaleTo(this.gameObject, anim_param[0]);
        iTween.ScaleTo(gObjBg, anim_param[1]);
        yes_btn.OnTouchEvent();
        no_btn.OnTouchEvent();
	}

	public bool IsEnable()
	{
		return this.gameObject.activeSelf;
	}

	public void SetEnable(bool enable)
	{
        // Stopping tweens and resetting the scale to 0.75 makes each showing grow in again from
        // 0.75 to 1.
        iTween.Stop(this.gameObject);
        Common2D.SetScale(this.gameObject, Dialog.ScaleMin, Dialog.ScaleMin, Dialog.LocalZPos);

		this.gameObject.SetActive(enable);
	}

	public void SetFunc(DialogResultFunc yesFunc, DialogResultFunc noFunc)
	{
		funcs[(uint)Common.YesNo.Yes] = yesFunc;
		funcs[(uint)Common.YesNo.No] = noFunc;
	}

    /// <summary>
    /// テキストを変更する
    /// </summary>
    /// <param name="text">表示を変更したいテキストの文字列</param>
    public void SetText(string text)
    {
        // Wrapping at MaxMessageLineString is applied only when the caller supplied no
        // Environment.NewLine; text with its own line breaks is shown as given.
        if (text.IndexOf(System.Environment.NewLine) < 0)
        {
            text = Common.InsertNewLine(text, MaxMessageLineString);
        }
        gObjText.GetComponent<TextMesh>().text = text;
    }

    /// <summary>
    /// テキストを変更する
    /// </summary>
    /// <param name="text">表示を変更したいテキストの文字列</param>
    /// <param name="autoInsertNewLine">true=自動で改行を入れる　false=入れない</param>
    public void SetText(string text, bool autoInsertNewLine)
    {
        // Unlike the one-argument overload, wrapping here depends only on the flag, even if the
        // text already contains line breaks.
        if (autoInsertNewLine)
        {
            text = Common.InsertNewLine(text, MaxMessageLineString);
        }
        gObjText.GetComponent<TextMesh>().text = text;
    }

    /// <summary>
    /// ダイアログのボタン表示が有効か設定する
    /// </summary>
    /// <param name="enable"></param>
    public void SetButtonEnable(bool enable)
    {
        gObjYesBtnParent.SetActive(enable);
        gObjNoBtnParent.SetActive(enable);
    }

    public void SetNoButtonEnable(bool enable) 
    {
        gObjNoBtnParent.SetActive(enable);
    }

    /// <summary>
    /// OKボタンのテキストを設定する
    /// </summary>
    /// <param name="text">ボタンのテキスト</param>
	public void SetYesButtonText(string text)
	{
		yes_btn_text.GetComponent<TextMesh>().text = text;
	}

    /// <summary>
    /// NGボタンのテキストを設定する
    /// </summary>
    /// <param name="text">ボタンのテキスト</param>
    public void SetNoButtonText(string text)
	{
		no_btn_text.GetComponent<TextMesh>().text = text;
	}

    /// <summary>
    /// Slot 0 drives the dialog scale and slot 1 drives the background scale; Update passes them to
    /// iTween.ScaleTo.
    /// </summary>
    private void SetAnimationParam()
    {
        anim_param[0] = new Hashtable(); //ダイアログサイズのパラメータ
        anim_param[1] = new Hashtable(); //背景画像サイズのパラメータ

        //パラメータの設定
        anim_param[0].Add("x", Dialog.ScaleMax);
        anim_param[0].Add("y", Dialog.ScaleMax);
        anim_param[0].Add("time", Dialog.IntervalTime);
        anim_param[0].Add("easetype", iTween.EaseType.easeOutCirc);
            

        anim_param[1].Add("x", Dialog.ScaleBgMax);
        anim_param[1].Add("y", Dialog.ScaleBgMax);
        anim_param[1].Add("time", Dialog.BgIntervalTime);
        anim_param[1].Add("easetype", iTween.EaseType.linear);
        anim_param[1].Add("looptype", iTween.LoopType.pingPong);
    }

    public void AnimationChange()
    {
        // Moves param_index from 0 to 1 and leaves any other value unchanged.
        switch (param_index)
        {
            case 0:
                param_index = 1;
                break;
        }
    }

	/// <summary>
	/// チュートリアル用のダイアログ
	/// </summary>
	public void TutorialSetting()
	{
		Common2D.DestroyComponentChild<BoxCollider2D>(gObjNoBtnParent);
	}
}
