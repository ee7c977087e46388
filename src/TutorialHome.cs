/*
 * Runs the home screen during the tutorial by swapping each object's "off" and "on" animation when
 * it is tapped. A tap on a named object first runs the stop callback left from the previous tap,
 * then installs the new object's start, stop and confirm callbacks in ObjectAction. A first tap
 * runs start, records the object as selected and fetches its help text. A second tap on the same
 * object runs confirm, which changes scene through GameDefine.HOME_TRANSITION_LIST. Taps are
 * handled only while TutorialManager.CheckTutorial returns true.
 */
using UnityEngine;

public class TutorialHome : MainSceneBase
{
    public delegate void ObjectActionFunc();
    /// <summary>
    /// There are three fixed slots, 0 start, 1 stop and 2 confirm, always filled together by
    /// SetObjectAnimationCallBack.
    /// </summary>
    public ObjectActionFunc[] ObjectAction;
    public HomeController controller;
    public string scene_resouce_path;
    public Character character;
    public TextObject3D help_text, character_name;

    public string text;
    /// <summary>
    /// 1 album, 2 sphere, 3 character, 4 yousei. It is 0 for no object or an unrecognised name.
    /// </summary>
    public uint touch_obj_id;
    public UserSelectInfo user_select_info;

    public string[] bc;
    /// <summary>
    /// Index 0 is shown while unselected and index 1 while selected. Index 2 is handed to
    /// ChangeSceneWithSsa on confirm. For the fairy and sphere arrays, index 0 is the unselected
    /// and index 1 the selected animation.
    /// </summary>
    public SsaObject[] SsaBookAnimation;
    public SsaObject[] SsaFairyAnimation;
    public SsaObject[] SsaSphereAnimation;


    public bool is_select_confirm;

    public TutorialHome()
    {

    }
	
    protected override void SceaneAwake()
    {
        SceneAssetLoad("SCENE_HOME");
	
        this.controller = new HomeController();
        CharacterInfo info = this.controller.GetCharacterInfo();
        SetAndLoadCharacterAsset("CHARACTER_ROOT", info.id, "adventure/");

        // The slots start null, so the null checks in CheckObjectTouch skip every callback until
        // the first recognised tap.
        this.ObjectAction = new ObjectActionFunc[3];

        this.SsaBookAnimation = new SsaObject[3];
        this.SsaBookAnimation[0] = GameObject.Find("book_n_anime_1_ssa").GetComponent<SsaObject>();
        this.SsaBookAnimation[1] = GameObject.Find("book_s_anime_1_ssa").GetComponent<SsaObject>();
        this.SsaBookAnimation[2] = GameObject.Find("home_select_anime_1_ssa").GetComponent<SsaObject>();

        this.SsaFairyAnimation = new SsaObject[2];
        this.SsaFairyAnimation[0] = GameObject.Find("fairy_off_anime_1_ssa").GetComponent<SsaObject>();
        this.SsaFairyAnimation[1] = GameObject.Find("fairy_on_anime_1_ssa").GetComponent<SsaObject>();

        this.SsaSphereAnimation = new SsaObject[2];
        this.SsaSphereAnimation[0] = GameObject.Find("sphere_off_anime_1_ssa").GetComponent<SsaObject>();
        this.SsaSphereAnimation[1] = GameObject.Find("sphere_on_anime_1_ssa").GetComponent<SsaObject>();

        this.user_select_info = new UserSelectInfo();

        GameObject.Find("WINDOW").SetActive(false);
    }

    protected override void SceaneStart()
    {
        this.character = GameObject.Find("CHARACTER_ROOT").GetComponent<Character>();
        SoundManager.Instance.PlayBGM(20u);
        DispAdBanner(AdBannerManager.AD_BANNER_SCREEN_HEIGHT, 0);
	    TutorialManager.CreateTutorialObject();
    }

    protected override void SceaneUpdate()
    {
        this.CheckObjectTouch();
        // The string "null" marks no selection here, as it does in CheckObjectTouch.
        if(this.user_select_info.GetSellectedObjectName() == "character_touch_object" ||
            this.user_select_info.GetSellectedObjectName() == "null") {
            this.character.UpdateEmoIcon();                
        }
    }

    protected override void SceaneOnGUI()
    {

    }
    
    protected override void SceaneOnDestroy()
    {

    }

    public void CheckObjectTouch()
    {
        // While the check fails, taps are ignored and the current selection is kept.
        if (!TutorialManager.CheckTutorial()) {
            return;
        }
        if( Input.GetMouseButtonUp(0) == true) {

            string button_name = Common2D.GetTouchObjectName();
            
            this.touch_obj_id = 0;
            
            // A tap on empty space clears the selection. Only the character has its stop run here;
            // a selected book, sphere or fairy keeps showing its selected animation.
            if(button_name == "null") {
                if(this.user_select_info.GetSellectedObjectName() == "character_touch_object") {
                    this.CharacterAnimationStop();
                }

                this.user_select_info.SetSellectedObjectName("null");
                this.touch_obj_id = 0;

                return;
            }
            



            // The stop from the previous tap runs before the switch replaces the callbacks.
            // Example: with album selected, tapping sphere runs BookAnimationStop, then
            // SphereAnimationStart. Tapping album again runs BookAnimationStop just before
            // BookAnimationConfirm.
            if(this.ObjectAction[1] != null) this.ObjectAction[1]();

                // A name that matches no case clears the callbacks, so nothing runs as start or
                // confirm below.
                switch(button_name) {

                case "album": 
                    this.touch_obj_id = 1; 
                    this.SetObjectAnimationCallBack(BookAnimationStart, BookAnimationStop, BookAnimationConfirm);
                    break;


                case "sphere": 
                    this.touch_obj_id = 2; 
                    this.SetObjectAnimationCallBack(SphereAnimationStart,SphereAnimationStop, SphereAnimationConfirm);
                    break;

                case "character_touch_object": 
                    this.touch_obj_id = 3; 
                    this.SetObjectAnimationCallBack(CharacterAnimationStart, CharacterAnimationStop, CharacterAnimationConfirm);
                    break;

                case "yousei": 
                    this.touch_obj_id = 4; 
                    this.SetObjectAnimationCallBack(FairyAnimationStart, FairyAnimationStop, FairyAnimationConfirm);
                    break;

                // touch_obj_id keeps the 0 set above, so the help text below is requested for id
                // 0.
                default:
                    this.SetObjectAnimationCallBack(null, null, null);
                    break;
                }

            //すでに選択中のボタンをクリックすると遷移する
            if(this.user_select_info.GetSellectedObjectName() == button_name) {
                // Confirm uses touch_obj_id - 1 as the transition index; album, sphere, character
                // and yousei map to 0..3.
                if(this.ObjectAction[2] != null) this.ObjectAction[2]();
            }else{
                if(this.ObjectAction[0] != null) this.ObjectAction[0]();
                this.user_select_info.SetSellectedObjectName(button_name);
                
                this.SetMessageToWindowByObjectId(this.touch_obj_id);
            }
        }
    }

    /// <summary>
    /// Returns true when touch_obj_name appears anywhere inside an entry. For example, "album"
    /// matches "album_btn". The "null" name and an empty list both return false.
    /// </summary>
    public bool CheckTouchObjectName(string[] object_name_list, string touch_obj_name)
    {
        int i = 0;
        if(touch_obj_name == "null") {
            return false;
        }
        for(i = 0; i < object_name_list.Length; i ++) {
            if(object_name_list[i].IndexOf(touch_obj_name) >= 0) {
                return true;
            }
        }

        return false;
    }

    public void SetObjectAnimationCallBack(ObjectActionFunc start, ObjectActionFunc end, ObjectActionFunc confirm)
    {
        this.ObjectAction[0] = start;
        this.ObjectAction[1] = end;
        this.ObjectAction[2] = confirm;
    }
    public void SetMessageToWindowByObjectId(uint object_id)
    {
        // The message is only kept in text.
        this.text = CharacterMaster.GetCharacterHelpMessage(1, object_id);
    }
    public void BookAnimationStart()
    {
        // Both book animations restart at frame 0, so the selected one plays from its beginning.
        this.SsaBookAnimation[0].SetAnimationFrame(0.0f);
        this.SsaBookAnimation[1].SetAnimationFrame(0.0f);
        this.SsaBookAnimation[0].SetEnable(false);
        this.SsaBookAnimation[1].SetEnable(true);
        SoundManager.Instance.PlaySE(26u);
    }
    public void BookAnimationStop()
    {
        this.SsaBookAnimation[0].SetAnimationFrame(0.0f);
        this.SsaBookAnimation[1].SetAnimationFrame(0.0f);
        this.SsaBookAnimation[0].SetEnable(true);
        this.SsaBookAnimation[1].SetEnable(false);
    }
    public void BookAnimationConfirm()
    {
        this.SsaBookAnimation[0].SetEnable(false);
        this.SsaBookAnimation[1].SetEnable(false);
        //遷移先で遷移BGオブジェクトを表示するように修正
        ChangeSceneWithSsa(GameDefine.HOME_TRANSITION_LIST[this.touch_obj_id - 1], this.SsaBookAnimation[2].gameObject);
        SoundManager.Instance.PlaySE(25u);
    }

    public void FairyAnimationStart()
    {
        // The on animation takes the off animation's current frame, so it carries on from the same
        // point instead of restarting. FairyAnimationStop copies the frame back.
        this.SsaFairyAnimation[1].SetAnimationFrame(this.SsaFairyAnimation[0].GetAnimationFrame());
        this.SsaFairyAnimation[0].SetEnable(false);
        this.SsaFairyAnimation[1].SetEnable(true);
        SoundManager.Instance.PlaySE(26u);
    }

    public void FairyAnimationStop()
    {
        this.SsaFairyAnimation[0].SetAnimationFrame(this.SsaFairyAnimation[1].GetAnimationFrame());
        this.SsaFairyAnimation[0].SetEnable(true);
        this.SsaFairyAnimation[1].SetEnable(false);
    }
    public void FairyAnimationConfirm()
    {
        // This is installed only by the yousei case, so touch_obj_id is 4 and this reads list
        // entry 3.
        this.ChangeScene(GameDefine.HOME_TRANSITION_LIST[this.touch_obj_id - 1]);  
        SoundManager.Instance.PlaySE(26u);
    }

    public void CharacterAnimationStart()
    {
        // The character has no Ssa pair; selection is shown by changing its emotion icon, which
        // CharacterAnimationStop changes again.
        this.character.ChangeEmoIcon(3u);
        SoundManager.Instance.PlaySE(26u);
    }

    public void CharacterAnimationStop()
    {
        this.character.ChangeEmoIcon(6u);
    }
    public void CharacterAnimationConfirm()
    {
        // touch_obj_id is 3 here, so this reads list entry 2.
        this.ChangeScene(GameDefine.HOME_TRANSITION_LIST[this.touch_obj_id - 1]);  
        SoundManager.Instance.PlaySE(26u);
    }
    public void SphereAnimationStart()
    {
        // Unlike the book and fairy, no frame is reset or copied; only visibility swaps.
        this.SsaSphereAnimation[0].SetEnable(false);
        this.SsaSphereAnimation[1].SetEnable(true);
        SoundManager.Instance.PlaySE(26u);
    }
    public void SphereAnimationStop()
    {
        this.SsaSphereAnimation[0].SetEnable(true);
        this.SsaSphereAnimation[1].SetEnable(false);
    }

    public void SphereAnimationConfirm()
    {
        // touch_obj_id is 2 here, so this reads list entry 1.
        this.ChangeScene(GameDefine.HOME_TRANSITION_LIST[this.touch_obj_id - 1]);
        SoundManager.Instance.PlaySE(26u);
    }

}
