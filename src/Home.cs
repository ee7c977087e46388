/*
 * Runs the home scene, where tapping the album, sphere, character or fairy ("yousei") selects it
 * and tapping it again leaves for another scene. When no system dialog is open, each frame
 * CheckObjectTouch reads a released tap and calls the end callback left from the previous tap. It
 * then installs start, end and confirm callbacks for the touched object in ObjectAction. If the
 * name matches user_select_info, the object is confirmed; otherwise it is started, recorded and
 * its help text shown. touch_obj_id ties these together by choosing the help message and the
 * transition target.
 */
using UnityEngine;
using System;

public class Home : MainSceneBase{
	public HomeController controller;
	public string scene_resouce_path;
	public Character character;
	public TextObject3D help_text = null;
	public TextObject3D character_name = null;
	public string text ;

	/// <summary>
	/// 1 album, 2 sphere, 3 character, 4 yousei, 0 for empty or unknown; the confirm methods read
	/// HOME_TRANSITION_LIST at this value minus one.
	/// </summary>
	public uint touch_obj_id = 0;

	public UserSelectInfo user_select_info;

	public delegate void ObjectActionFunc();
	/// <summary>
	/// Fixed slots: 0 start, 1 end, 2 confirm; any slot may be null and is checked before each
	/// call.
	/// </summary>
	public ObjectActionFunc[] ObjectAction;

	public string[] select_object_names;

	/// <summary>
	/// Book: 0 idle, 1 selected, 2 the animation handed to ChangeSceneWithSsa. Fairy and sphere: 0
	/// off, 1 on.
	/// </summary>
	public SsaObject[] SsaBookAnimation;
	public SsaObject[] SsaFairyAnimation;
	public SsaObject[] SsaSphereAnimation;
	public bool		is_select_confirm;
	
	protected override void SceaneAwake() {
		SceneAssetLoad("SCENE_HOME");

		controller = new HomeController();

		uint chara_id = controller.GetCharacterInfo().id;
		SetAndLoadCharacterAsset("CHARACTER_ROOT", chara_id, "adventure/");
		
		// Must exist before the first tap, since CheckObjectTouch indexes all three slots.
		ObjectAction = new ObjectActionFunc[3]; //{Start,End,Confirm}
		
		SsaBookAnimation = new SsaObject[3];
		// GameObject.Find returns null if no object has this name, and the chained GetComponent
		// would then throw.
		SsaBookAnimation[0] = GameObject.Find("book_n_anime_1_ssa").GetComponent<SsaObject>();
		SsaBookAnimation[1] = GameObject.Find("book_s_anime_1_ssa").GetComponent<SsaObject>();
		SsaBookAnimation[2] = GameObject.Find("home_select_anime_1_ssa").GetComponent<SsaObject>();

		SsaFairyAnimation = new SsaObject[2];
		SsaFairyAnimation[0] = GameObject.Find("fairy_off_anime_1_ssa").GetComponent<SsaObject>();
		SsaFairyAnimation[1] = GameObject.Find("fairy_on_anime_1_ssa").GetComponent<SsaObject>();

		SsaSphereAnimation = new SsaObject[2];
		SsaSphereAnimation[0] = GameObject.Find("sphere_off_anime_1_ssa").GetComponent<SsaObject>();
		SsaSphereAnimation[1] = GameObject.Find("sphere_on_anime_1_ssa").GetComponent<SsaObject>();

		user_select_info = new UserSelectInfo();
	}
	protected override void SceaneStart() {
		character_name = GameObject.Find("character_name").GetComponent<TextObject3D>();
		help_text = GameObject.Find("help_text").GetComponent<TextObject3D>();
		
		character_name.SetText(controller.GetCharacterInfo().name);
		
		text = CharacterMaster.GetCharacterHelpMessage( controller.GetCharacterInfo().id,  0 );
		
		help_text.SetText(text);
		 
		character = GameObject.Find("CHARACTER_ROOT").GetComponent<Character>();
		
		SoundManager.Instance.PlayBGM(20);
		DispAdBanner(AdBannerManager.AD_BANNER_SCREEN_HEIGHT,0);
	}
	protected override void SceaneUpdate() {
		// Taps are ignored while a system dialog is open.
		if(systemDialog == null){ 
			CheckObjectTouch();
		}
		// The emotion icon only updates while the character is selected or nothing is ("null").
		if (user_select_info.GetSellectedObjectName() == "character_touch_object" || user_select_info.GetSellectedObjectName() == "null"){
			character.UpdateEmoIcon();
		}
	}
	protected override void SceaneOnGUI() {

	}
    protected override void SceaneOnDestroy(){
	
	}
	 public void CheckObjectTouch(){
		if (Input.GetMouseButtonUp(0))
       	{
            string touch_object_name = Common2D.GetTouchObjectName();

			touch_obj_id = 0;

			if (touch_object_name == "null"){
				
				// Only the character is stopped on an empty tap; the stored callbacks stay, so the
				// next tap on any object still runs this object's end callback.
				if (user_select_info.GetSellectedObjectName() == "character_touch_object"){
					CharacterAnimationStop();
				}

				user_select_info.SetSellectedObjectName("null");
				touch_obj_id = 0;
				return;
			}

		    // This still holds the previous object's end callback, so the old selection stops
		    // before new callbacks are installed; on a repeat tap it runs just before the same
		    // object's confirm.
		    if (ObjectAction[1] != null)
			{
				ObjectAction[1]();
			}
			
			// A name outside these cases clears the callbacks and leaves touch_obj_id at 0, so the
			// start or confirm calls below do nothing.
			switch(touch_object_name){
			case "album":
				touch_obj_id = 1;
				SetObjectAnimationCallBack(new ObjectActionFunc(BookAnimationStart),
										new ObjectActionFunc(BookAnimationStop),
										new ObjectActionFunc(BookAnimationConfirm));
				break;
			case "sphere":
				touch_obj_id = 2;
				SetObjectAnimationCallBack(new ObjectActionFunc(SphereAnimationStart),
										new ObjectActionFunc(SphereAnimationStop),
										new ObjectActionFunc(SphereAnimationConfirm));
				break;
			case "character_touch_object":
				touch_obj_id = 3;
				SetObjectAnimationCallBack(new ObjectActionFunc(CharacterAnimationStart),
										new ObjectActionFunc(CharacterAnimationStop),
										new ObjectActionFunc( CharacterAnimationConfirm));
				break;
			case "yousei":
				touch_obj_id = 4;
				SetObjectAnimationCallBack(new ObjectActionFunc(FairyAnimationStart),
										new ObjectActionFunc(FairyAnimationStop),
										new ObjectActionFunc(FairyAnimationConfirm));
				break;
			default:
				SetObjectAnimationCallBack(null, null, null);
				break;
			}           

			/*選択確認*/
			if (user_select_info.GetSellectedObjectName() == touch_object_name){
				if(ObjectAction[2] != null){
					ObjectAction[2]();
				}
			}else{
				 /* 選択開始 */
				if (ObjectAction[0] != null){
					ObjectAction[0]();
				}
				
				/*  オブジェクト名セット  */
				user_select_info.SetSellectedObjectName(touch_object_name);
				
				// Unknown names pass 0, which shows the same default message as SceaneStart.
				SetMessageToWindowByObjectId(touch_obj_id);
			}
		}
	}


	/// <summary>
	/// タッチしたオブジェクトが、リストに存在する場合はTrue
	/// </summary>
	/// <returns><c>true</c>, if the touched object is in the list, <c>false</c> otherwise.</returns>
	/// <param name="object_name_list">Object name list.</param>
	/// <param name="touch_obj_name">Touch object name.</param>
	public bool CheckTouchObjectName(string[] object_name_list,string touch_obj_name){
		
		int i = 0;
		
		// The "null" marker never matches, even if a list entry contains it.
		if (touch_obj_name == "null"){
			return false;
		}
		
		for(i = 0; i < object_name_list.Length ;i++){
			
			// Substring match: an entry such as "album_button" matches "album".
			if(object_name_list[i].IndexOf(touch_obj_name) >= 0){
				return true;
			}
			
		}	
		return false;
	}

	public void SetObjectAnimationCallBack(ObjectActionFunc start,ObjectActionFunc end,ObjectActionFunc confirm){
		ObjectAction[0] = start;
		ObjectAction[1] = end;
		ObjectAction[2] = confirm;
	}




		
	public void SetMessageToWindowByObjectId(uint object_id){
		
		text = CharacterMaster.GetCharacterHelpMessage(controller.GetCharacterInfo().id,object_id);
		help_text.SetText(text);
	}
	
	
	//アニメーションスタート
	public void BookAnimationStart(){
		
		// Both frames reset to 0 so the selected book animation plays from its start.
		SsaBookAnimation[0].SetAnimationFrame(0.0f);
		SsaBookAnimation[1].SetAnimationFrame(0.0f);
		SsaBookAnimation[0].SetEnable(false);
		SsaBookAnimation[1].SetEnable(true);
		
		SoundManager.Instance.PlaySE(26);
	}

	//アニメーション停止
	public void BookAnimationStop(){	
		SsaBookAnimation[0].SetAnimationFrame(0.0f);
		SsaBookAnimation[1].SetAnimationFrame(0.0f);
		SsaBookAnimation[0].SetEnable(true);
		SsaBookAnimation[1].SetEnable(false);
	}

	//アニメーション終了(確定)
	public void BookAnimationConfirm(){
		//book完了
		SsaBookAnimation[0].SetEnable(false);
		SsaBookAnimation[1].SetEnable(false);
		
		// touch_obj_id is 1 for the album, so this reads index 0 while SsaBookAnimation[2] plays
		// the transition.
		ChangeSceneWithSsa(GameDefine.HOME_TRANSITION_LIST[(int)touch_obj_id-1],SsaBookAnimation[2].gameObject);
		
		SoundManager.Instance.PlaySE(25);
	}

	public void FairyAnimationStart(){
		/*アニメーションフレームを修正*/
		SsaFairyAnimation[1].SetAnimationFrame(SsaFairyAnimation[0].GetAnimationFrame());
		SsaFairyAnimation[0].SetEnable(false);
		SsaFairyAnimation[1].SetEnable(true);
		
		SoundManager.Instance.PlaySE(26);
	}
	public void FairyAnimationStop(){
		SsaFairyAnimation[0].SetAnimationFrame(SsaFairyAnimation[1].GetAnimationFrame());
		SsaFairyAnimation[0].SetEnable(true);
		SsaFairyAnimation[1].SetEnable(false);
	}
	public void FairyAnimationConfirm(){
		
		// For yousei touch_obj_id is 4, so this reads index 3.
		ChangeScene(GameDefine.HOME_TRANSITION_LIST[(int)touch_obj_id-1]);
		
		SoundManager.Instance.PlaySE(26);
	}
	public void CharacterAnimationStart(){
		 
		character.ChangeEmoIcon( 3 );  /*マウスオンのアニメーション*/
		character.ChangeFace(false,1);
		
		SoundManager.Instance.PlaySE(26);
		
	}
	public void CharacterAnimationStop(){       
		// Reverses CharacterAnimationStart's ChangeFace(false,1).
		character.ChangeFace(true,0);
		character.ChangeEmoIcon( 6 );
	}

	public void CharacterAnimationConfirm(){

		// The character sets touch_obj_id 3, so this reads index 2.
		ChangeScene(GameDefine.HOME_TRANSITION_LIST[(int)touch_obj_id-1]);
		
		SoundManager.Instance.PlaySE(26);
	}
	public void SphereAnimationStart(){
		
		// Unlike the book and fairy, the sphere swaps visibility without setting frames.
		SsaSphereAnimation[0].SetEnable(false);
		SsaSphereAnimation[1].SetEnable(true);
		
		SoundManager.Instance.PlaySE(26);
	}

	public void SphereAnimationStop(){
		SsaSphereAnimation[0].SetEnable(true);
		SsaSphereAnimation[1].SetEnable(false);
		
	}
	public void SphereAnimationConfirm(){
		// The sphere sets touch_obj_id 2, so this reads index 1.
		ChangeScene(GameDefine.HOME_TRANSITION_LIST[(int)touch_obj_id-1]);
		SoundManager.Instance.PlaySE(26);
	}





}
