/*
 * Runs an adventure script as a chain of command objects, one script element at a time, each built
 * from the element's function name as a ScriptFunction subclass that drives characters, text,
 * sound, fades or backgrounds. ParseElement builds and Inits the command at elem_cursol; commands
 * whose isUpdate is false are ended and passed over at once, recursively. UpdateAdventure ticks
 * the current command and, once its Update reports done, advances either on its own when
 * isContinue is set or on a mouse release or while skipping. IsEnd turns true when the cursor
 * reaches the script length.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Adventureコントローラー
/// キャラクターの表示と会話スクリプトの制御
/// </summary>
public class AdventureController : ControllerBase 
{
	/// <summary>
	/// Passed to the message text's SetCursolSpeed to set how fast characters are revealed.
	/// </summary>
	private const uint 		SecondPerDispString = 25;

	public GameObject[] 	character;
	public GameObject 		next_icon;
	public TextObject3D 		msg_txt;
	public TextObject3D 		name_txt;

	/// <summary>
	/// Index of the element being run; ParseElement compares it with GetScriptLength, so it runs
	/// from 0 up to the length, and reaching the length marks the end.
	/// </summary>
	public int 			elem_cursol;

	public int[] 	character_ids;
	public AdvScriptData	advData;

	/// <summary>
	/// The command for elem_cursol, replaced on every ParseElement and ticked by UpdateAdventure.
	/// </summary>
	ScriptFunction FuncObject;

	public bool isEnd;
	public bool IsEnd{get{return isEnd;}set{isEnd=value;}}

	// スキップ再生判定
	bool isSkip;
	/// <summary>
	/// Commands copy this when they are built, so toggling it changes commands created afterwards;
	/// UpdateAdventure also reads it live to force advancing.
	/// </summary>
	public bool IsSkip{get{return isSkip;}set{isSkip=value;}}

	/// <summary>
	/// Looks up the message, name and next-icon objects by name, so the scene assets must already
	/// be loaded; it then sets up the character slots and runs the first element at once.
	/// </summary>
	public AdventureController(int[] character_ids ,ref AdvScriptData data) 
	{
		this.character_ids = character_ids;
		this.advData = data;
		this.msg_txt = GameObject.Find ("msg_txt").AddComponent<TextObject3D>();
		msg_txt.SetCursolSpeed (SecondPerDispString);
		this.name_txt = GameObject.Find ("name_txt").AddComponent<TextObject3D>();
		next_icon = GameObject.Find ("next_icon");
		// Hidden until the current command reports it is done.
		next_icon.SetActive (false);
		elem_cursol = 0;
		InitCharacterBustUp();
		ParseElement();
	}

	/// <summary>
	/// For each id, loads that character's asset as the object CHARACTER_i, attaches a Character
	/// component and hides it until a command shows it; slot i in character matches index i in
	/// character_ids, and script elements address characters by this slot number.
	/// </summary>
	public void InitCharacterBustUp()
	{
		int i = 0;
		character = new GameObject[2];
		for(i = 0; i < character_ids.Length; i++)
		{
			SetAndLoadCharacterAsset ("CHARACTER_" + i,character_ids[i],"adventure/");
			character[i] = GameObject.Find ("CHARACTER_" + i);
			Common.SafeAddComponent<Character>(character[i]);
			character[i].SetActive(false);
			// A character id of 0 gets eye animation turned off.
			if(character_ids[i] == 0)
				character[i].GetComponent<Character>().SetEyeAnimationEnable(false);
		}
	}

	/// <summary>
	/// When the command is done, a continue command fails the first test while skipping but still
	/// passes the second through IsSkip, so with skip on every finished command advances in the
	/// same tick; without skip only continue commands advance without a mouse release.
	/// </summary>
	public void UpdateAdventure()
	{
		// 実行フレーム実行
 		if(FuncObject.Update())
 		{
			next_icon.SetActive(true);
			if(FuncObject.isContinue == true && IsSkip == false)
			{
				UpdateNextElement();
			}
			else if(Input.GetMouseButtonUp(0) || IsSkip)
			{
				UpdateNextElement();
			}
		}
		else
			next_icon.SetActive(false);
	}

	/// <summary>
	/// The length check must come first, since the cursor equals the length after the last element.
	/// Commands with isUpdate false never reach UpdateAdventure: UpdateNextElement ends them and
	/// re-enters here, so a run of them executes within one call. Example: from cursor 0 with
	/// ChangeName, PlaySound, Message, one call builds and ends the first two and leaves the
	/// Message at cursor 2 as FuncObject.
	/// </summary>
	public void ParseElement()
	{
		
		if(advData.GetScriptLength() == elem_cursol)
		{
			IsEnd = true;
			return ;
		}

		CreateScriptFuncByElement(advData.GetFuncNameByIndex(elem_cursol), IsSkip);

		if(FuncObject.isUpdate == false)
			UpdateNextElement();

	}

	/// <summary>
	/// End runs on the old FuncObject because ParseElement replaces it only afterwards.
	/// </summary>
	void UpdateNextElement()
	{
		elem_cursol++;
		FuncObject.End();
		ParseElement();
	}
	
	/// <summary>
	/// Maps the function name to a command class, handing it the element's fields and the shared
	/// objects it drives; several constructors act immediately, and Init follows right after
	/// construction.
	/// </summary>
	private void CreateScriptFuncByElement(string func_name, bool isSkip)
	{
		string[] element = advData.GetFuncByIndex (elem_cursol);
		switch (func_name) 
		{
			case "BustUpIn":
				FuncObject = new BustUpIn(element, character); 
				break;
			case "BustUpMove":
				FuncObject = new BustUpMove(element, character,isSkip); 
				break;
			case "BustUpEmo":
				FuncObject = new CharacterEmotion(element, character);
				break;
			case "FaceChange":
				FuncObject = new FaceChange (element, character);
				break;
			case "Message": 
				FuncObject = new Message(element, msg_txt); 
				break;
			case "CharaMessage":
				FuncObject = new CharacterMessage(element, name_txt, msg_txt, character, isSkip); 
				break;
			case "ChangeName":
				FuncObject = new ChangeName (element, name_txt); 
				break;
			case "PlayAnimation":
				FuncObject = new PlayAnimation (element, isSkip); 
				break;
			case "Shake":
				FuncObject = new Shake (element,isSkip);
				break;
			case "PlaySound":
				FuncObject = new PlaySound (element, SoundManager.Instance);
				break;
			case "StopSound":
				FuncObject = new StopSound(element);
				break;
			case "FadeOut":
				FuncObject = new FadeOut (element, isSkip);
				break;
			case "FadeIn":
				FuncObject = new FadeIn (element, isSkip);
				break;
			case "_FadeOut":
				FuncObject = new _FadeOut (element, isSkip);
				break;
			case "_FadeIn":
				FuncObject = new _FadeIn (element, isSkip);
				break;
			case "_FadeColor":
				FuncObject = new _FadeColor(element, isSkip);
				break;
			case "ChangeBg":
				FuncObject = new ChangeBg (element);
				break;
			case "DispStill":
				FuncObject = new DispStill (element);
				break;
			case "BustUpHide":
				FuncObject = new BustUpHide(element, character);
				break;
			case "FloatMessage":
				FuncObject = new FloatMessage(element);
				break;
			default:
				Debug.Log ("error : undefined script");
				break;
		}
		FuncObject.Init ();
	}

	/// <summary>
	/// まだ再生していない難易度開放Advがあるかチェックする
	/// 見つけたアドベンチャーの名前を返す
	/// </summary>
	public static string GetUnopenedAdvName(uint condition)
	{
		ConfigData config = ConfigDataManager.Load();
		bool is_disp = config.GetIsShowUnlockDifficultAdv(condition);
		if(is_disp == true){ return string.Empty;}

		// 一度ADV再生
		config.SetIsShowUnlockDifficultAdv(condition,true);
		ConfigDataManager.Save(config);


		Debug.Log ("難易度開放ADV再生");
		if(condition == 2){ return "DifOp_1";}
		if(condition == 3){ return "DifOp_2";}
		if(condition == 4){ return "DifOp_3";}
		return string.Empty;
	}
}

/// <summary>
/// Base for script commands. element holds one script element's fields, and subclasses read
/// arguments from index 1 on. isUpdate tells the controller whether to tick the command, isContinue
/// whether it advances without a click once done, and Update returns true when finished. Both flags
/// default to false.
/// </summary>
public class ScriptFunction
{
	protected int func_length; 	
	protected string[] element;

	protected bool is_update;
	public bool isUpdate{ get{return is_update;}}
	protected bool is_continue;
	public bool isContinue{ get{return is_continue;}}

	// スキップ再生判定
	bool isSkip;
	public bool IsSkip{get{return isSkip;}set{isSkip=value;}}


	public ScriptFunction(){}

	public ScriptFunction(string[] element) 
	{
		this.element = element;
		func_length = this.element.Length;
		is_continue = false;
	}
	public ScriptFunction(string[] element , bool isSkip) 
	{
		this.element = element;
		func_length = this.element.Length;
		is_continue = false;
		IsSkip = isSkip;
	}

	public virtual void Init () {}
	public virtual bool Update () { return false;}
	public virtual void End (){}

}

/// <summary>
/// 登場修正
/// </summary>
public class BustUpIn : ScriptFunction 
{
	int crt_character_id;
	GameObject[] character;
	
	/// <summary>
	/// Position keys map to the index passed to AdventureDefine.GetPositionXByIndex.
	/// </summary>
	Dictionary<string, int> movePosXData;
	
	/// <summary>
	/// isUpdate false makes this instant: the controller ends it right after Init.
	/// </summary>
	public BustUpIn(string[] element,  GameObject[] characters) : base(element)
	{  
		is_update = false;        
		is_continue = true;       
		character = characters;
		
		movePosXData = new Dictionary<string, int>();
		movePosXData.Add ("左",0);
		movePosXData.Add ("中央",1);
		movePosXData.Add ("右",2);
		movePosXData.Add ("画面外左",3);
		movePosXData.Add ("画面外右",4);
	}
	
	/// <summary>
	/// element[1] is the character slot, element[2] a face key and element[3] a position key; the
	/// character is shown, given its face and placed at that x at once. A face id of 0 or below
	/// calls ChangeFace(true, 0), a positive id ChangeFace(false, id).
	/// </summary>
	public override void Init () 
	{
		int crt_id = int.Parse (element[1]);
		int crt_face_id = AdventureDefine.GetFaceIdByKey (element [2]);
		int pos_id = movePosXData [element [3]];
		
		crt_character_id = crt_id;
		
		if(character[crt_character_id].activeSelf == false)
			character[crt_character_id].SetActive(true);
		if(crt_face_id <= 0)
		{
			character[crt_character_id].GetComponent<Character>().ChangeFace(true, 0);
		}
		else
		{
			character[crt_character_id].GetComponent<Character>().ChangeFace(false, crt_face_id);
		}
		Common2D.SetPositionX (character [crt_character_id], AdventureDefine.GetPositionXByIndex (pos_id));
	}
	
	public override bool Update ()
	{
		return true;
	}
	
	public override void End(){}
}

/// <summary>
/// 表情修正
/// </summary>
public class FaceChange : ScriptFunction 
{
	GameObject[] character;

	Dictionary<string , int> faceData;

	/// <summary>
	/// Instant like BustUpIn, but with its own face key table.
	/// </summary>
	public FaceChange(string[] element, GameObject[] characters) : base(element){		
		is_update = false;
		is_continue = true;
		character = characters;

		faceData = new Dictionary<string, int>();
		faceData.Add ("通常",0);
		faceData.Add ("笑",1);
		faceData.Add ("悲",2);
	}
	
	public override void Init () 
	{
		int crt_id = int.Parse (element[1]);
		int crt_face_id = faceData[element[2]];
		// Changing the face of a hidden character logs a warning and shows it.
		if(character[crt_id].activeSelf == false)
		{
			Debug.LogWarning("非表示中のキャラクターの表情を変更しました");
			character[crt_id].SetActive(true);
		}
		if(crt_face_id <= 0)
		{
			character[crt_id].GetComponent<Character>().ChangeFace(true, 0);
		}
		else
		{
			character[crt_id].GetComponent<Character>().ChangeFace(false, crt_face_id);
		}
	}
	
	public override bool Update ()
	{
		return true;
	}

	public override void End(){}
}

public class BustUpMove: ScriptFunction 
{
	GameObject[] character;
	int character_id;
	float move_x;
	float time;

	Dictionary<string , int> movePosXData;


	/// <summary>
	/// Strips the 秒 suffix from element[3] in the array it was given so float.Parse can read the
	/// duration, for example 0.5秒 becomes 0.5.
	/// </summary>
	public BustUpMove(string[] element, GameObject[] characters, bool isSkip) : base(element , isSkip)
	{
		is_update = true;
		is_continue = true;
		character = characters;

		movePosXData = new Dictionary<string, int>();
		movePosXData.Add ("左",0);
		movePosXData.Add ("中央",1);
		movePosXData.Add ("右",2);
		movePosXData.Add ("画面外左",3);
		movePosXData.Add ("画面外右",4);

		element[3] = element[3].Replace("秒", string.Empty);
	}

	/// <summary>
	/// The target x comes from AdventureDefine.GetPosIdByKey; skipping sets the duration to 0 so
	/// the move is instant.
	/// </summary>
	public override void Init () 
	{
		character_id = int.Parse (element [1]);
		move_x = AdventureDefine.GetPositionXByIndex (AdventureDefine.GetPosIdByKey(element [2]));
		time = float.Parse (element [3]);
		// スキップ時は瞬間移動
		if(IsSkip)
		{
			time = 0.0f;
		}
		if(character[character_id].activeSelf == false)
			character[character_id].SetActive(true);
	}

	/// <summary>
	/// Starts the tween and reports done in the same tick, so as a continue command it advances
	/// without waiting for the move to finish.
	/// </summary>
	public override bool Update ()
	{
		iTween.MoveTo(character[character_id], iTween.Hash("x", move_x, "time", time, "easetype", iTween.EaseType.easeOutCirc));
		return true;
	}

	public override void End(){}

}

public class CharacterEmotion : ScriptFunction 
{
	
	GameObject[] 		character;
	int 				character_id;
	uint 				emo_id;
	Dictionary<string, uint> emoData;
	/// <summary>
	/// is_continue stays false, so after its first tick the controller waits for a click or skip
	/// while Update keeps animating the icon each tick.
	/// </summary>
	public CharacterEmotion(string[] element, GameObject[] characters) : base(element)
	{
		is_update = true;
		character = characters;

		emoData = new Dictionary<string, uint>();
		emoData.Add ("渦",0);
		emoData.Add ("驚き", 1);
		emoData.Add ("花", 2);
		emoData.Add ("星", 3);
		emoData.Add ("ハート", 4);
		emoData.Add ("汗", 5);

	}
	
	public override void Init () 
	{
		character_id = int.Parse (element [1]);
		emo_id = emoData[element[2]];
		character[character_id].GetComponent<Character>().ChangeEmoIcon (emo_id);
	}
	
	public override bool Update ()
	{
		character[character_id].GetComponent<Character>().UpdateEmoIcon();
		return true;
	}
	
	/// <summary>
	/// Calls ChangeEmoIcon with 6 when ending, as CharacterMessage.End does.
	/// </summary>
	public override void End()
	{
		character[character_id].GetComponent<Character>().ChangeEmoIcon (6);
	}
}

public class PlayAnimation : ScriptFunction
{
	const string CREATE_ANIME_NAME = "ssa_obj";
	GameObject ssa_obj;

	/// <summary>
	/// Hides the ad banner at construction; End shows it again.
	/// </summary>
	public PlayAnimation(string[] element, bool isSkip) : base(element, isSkip)
	{
		is_continue = true;
		is_update = true;
		AdBannerManager.HideAdBanner();
	}

	/// <summary>
	/// Creates the sprite, plays it once and sets DestroyAtEnd so the object removes itself when
	/// the animation ends.
	/// </summary>
	public override void Init ()
	{
		string asset_name = element [1];
		ssa_obj = SsSprite.CreateGameObject (CREATE_ANIME_NAME);
		ssa_obj.GetComponent<SsSprite>().Animation = SsAssetDatabase.Instance.GetAnime(asset_name);
		ssa_obj.transform.localScale = new Vector3(0.02f , 0.02f , 0.02f);
		ssa_obj.transform.localPosition = new Vector3(0,0,-6);
		ssa_obj.GetComponent<SsSprite>().DestroyAtEnd = true;
		ssa_obj.GetComponent<SsSprite>().PlayCount = 1;
		ssa_obj.GetComponent<SsSprite>().Play();
	}
	
	/// <summary>
	/// A click or skip calls End, which destroys the sprite. Once it is destroyed, by End or by
	/// DestroyAtEnd, Unity's overloaded == null check is true and the command counts as finished;
	/// until then it finishes when the animation does.
	/// </summary>
	public override bool Update ()
	{
		if(Input.GetMouseButtonUp(0) || IsSkip)
		{
			End();
		}

		if(ssa_obj == null)
			return true;

		// 再生終了判定
		if(ssa_obj.GetComponent<SsSprite>().IsAnimationFinished())
		{
			return true;
		}
		return false;
	}
	
	public override void End()
	{
		GameObject.Destroy(ssa_obj);
		AdBannerManager.ShowAdBanner();
	}
}

public class Shake : ScriptFunction 
{
	GameObject obj;
	string loopType;

	public Shake(string[] element, bool isSkip) : base(element , isSkip)
	{
		is_update = true;
		is_continue = true;

	}
	
	/// <summary>
	/// element[1] is the vertical shake amount and element[2] the loop type; only the text loop
	/// repeats, any other value shakes once.
	/// </summary>
	public override void Init () 
	{
		string str = element[1];
		loopType = element[2];

		float crt_shake_val = float.Parse(str);
		obj = GameObject.Find ("SHAKE_IN");
		if(loopType == "loop")
			iTween.ShakePosition(obj ,iTween.Hash("y",crt_shake_val,"looptype", iTween.LoopType.loop));
		else
			iTween.ShakePosition(obj ,iTween.Hash("y",crt_shake_val,"looptype", iTween.LoopType.none));
	}

	/// <summary>
	/// A one-shot shake is done once its iTween component is gone; a looping shake reports done
	/// only while skipping.
	/// </summary>
	public override bool Update ()
	{
		if(loopType != "loop")
		{
			if(obj.GetComponent<iTween>() == null)
				return true;
		}
		if(IsSkip){ return true;}
		return false;
	}

	/// <summary>
	/// Resets the local position to the origin so the shake leaves no offset.
	/// </summary>
	public override void End()
	{
		iTween.Stop (obj);
		obj.transform.localPosition = new Vector2(0,0);
	}
}

/// <summary>
/// セリフ修正
/// </summary>
public class Message : ScriptFunction 
{
	string msg;
	TextObject3D txt_obj;
	
	/// <summary>
	/// Resets the text cursor on construction. With no text field the message is empty and
	/// is_continue is set, so it advances without a click once done.
	/// </summary>
	public Message(string[] element, TextObject3D txt_obj) : base(element)
	{  
		is_update = true;        
		this.txt_obj = txt_obj;
		this.txt_obj.InitTextCursol ();
		// 表示文章がない時は改行
		if(this.element.Length < 2) 
		{        
			msg = string.Empty;
			is_continue = true;
		}     
		else msg = element[1];
	}
	
	public override void Init () 
	{
		if(msg == string.Empty)
		{ 
			txt_obj.SetText (string.Empty);
		}
	}
	
	/// <summary>
	/// Reveals the text a step per tick until IsFullDisp. A click shows the whole message and sets
	/// is_full_disp, so the next tick returns true, and since is_continue is false a further click
	/// is needed to advance.
	/// </summary>
	public override bool Update ()
	{
		// 再生終了判定	
		if(txt_obj.IsFullDisp()){ return true;}
		
		txt_obj.UpdateTextCursol (msg);
		if(Input.GetMouseButtonUp(0))
		{
			txt_obj.SetText(msg);
			txt_obj.is_full_disp = true;
		}
		return false;
	}
	
	public override void End(){}
}

/// <summary>
/// セリフ修正
/// </summary>
public class CharacterMessage : ScriptFunction 
{
	int character_id;
	string name;
	int pos_id;
	int face_id;
	uint emo_id;
	string msg;
	
	TextObject3D winText;
	TextObject3D nameText;
	
	GameObject[] character;
	
	/// <summary>
	/// Fields are element[1] slot, [2] name, [3] position key, [4] face key, [5] emotion key, [6]
	/// message. The name is shown here at construction. A negative slot means no character: name
	/// and message are shown but [3] to [5] are not read.
	/// </summary>
	public CharacterMessage(string[] element, TextObject3D nameText,  TextObject3D winText,  GameObject[] character, bool isSkip) : base(element , isSkip)
	{  
		is_update = true;        
		this.winText = winText;

		this.character = character;

		character_id = int.Parse (element [1]);
		name = element [2];
		msg = element [6];

		nameText.SetText (name);
		if(character_id < 0)
		{
			return ;
		}
		pos_id = AdventureDefine.GetPosIdByKey(element[3]);
		face_id = AdventureDefine.GetFaceIdByKey (element [4]);
		emo_id = AdventureDefine.GetEmoIdByKey (element[5]);

	}
	
	/// <summary>
	/// Resets the message cursor, then puts the speaker at its position with the face and emotion
	/// icon.
	/// </summary>
	public override void Init () 
	{
		winText.InitTextCursol ();
		if(character_id < 0)
		{
			return ;
		}
		character[character_id].GetComponent<Character>().ChangeEmoIcon (emo_id);
		Common2D.SetPositionX (character [character_id], AdventureDefine.GetPositionXByIndex (pos_id));
		character[character_id].SetActive(true);
		if(face_id <= 0)
		{
			character[character_id].GetComponent<Character>().ChangeFace(true, 0);
		}
		else
		{
			character[character_id].GetComponent<Character>().ChangeFace(false, face_id);
		}
	}
	
	/// <summary>
	/// Like Message, except skip also completes the text at once and the speaker's emotion icon
	/// animates each tick.
	/// </summary>
	public override bool Update ()
	{
		if(character_id >= 0)
		{
			character[character_id].GetComponent<Character>().UpdateEmoIcon();
		}
		
		// 再生終了判定	
		if(winText.IsFullDisp()){ return true;}

		winText.UpdateTextCursol (msg);
		if(Input.GetMouseButtonUp(0) || IsSkip)
		{
			winText.SetText(msg);
			winText.is_full_disp = true;
		}
		return false;
	}
	
	public override void End()
	{
		if(character_id >= 0)
		{
			character[character_id].GetComponent<Character>().ChangeEmoIcon (6);
		}
	}
}

/// <summary>
/// 名前修正
/// </summary>
public class ChangeName : ScriptFunction 
{
	/// <summary>
	/// Sets the name text during construction, to element[1] or empty when absent; as an instant
	/// command it is ended right away.
	/// </summary>
	public ChangeName(string[] element, TextObject3D  txt_obj) : base(element)
	{  
		is_update = false;       
		is_continue = true;      
		if(this.element.Length < 2)
		{        
			txt_obj.SetText (string.Empty);
		}
		else txt_obj.SetText (this.element[1]);   
	}
	
	public override void Init () 
	{}
	
	public override bool Update ()
	{
		return true;
	}
	
	public override void End(){}
}

public class PlaySound : ScriptFunction 
{

	/// <summary>
	/// Plays during construction: element[1] is the sound id, and an element[2] of loop sends it to
	/// PlayBGM, any other value to PlaySE.
	/// </summary>
	public PlaySound(string[] element, SoundManager player) : base(element)
	{
		is_update = false;
		is_continue = true;
		int sound_id = int.Parse(this.element[1]);  
		string is_jingle = this.element[2] != null ? this.element[2] : string.Empty;
		if(is_jingle == "loop")      
		{          
			player.PlayBGM((uint)sound_id);      
		}     
		else          
		{           
			player.PlaySE((uint)sound_id);      
		}
	}
	
	public override void Init () 
	{}
	
	public override bool Update ()
	{	
		return true;
	}

	public override void End(){}
}

public class FadeOut : ScriptFunction 
{
	Texture fadeTexture;

	string texName;
	float time;
	bool isWhiteFade;
	bool isFadeFinish;
	
	/// <summary>
	/// element[1] is the duration with 秒 stripped, an element[2] of White selects a white fade, and
	/// element[3] optionally names the mask texture, otherwise Default. A FadeCamera is created
	/// from its prefab when no instance exists.
	/// </summary>
	public FadeOut(string[] element, bool isSkip) : base(element ,isSkip)
	{
		is_update = true;
		is_continue = true;
		this.element[1] = this.element[1].Replace("秒", string.Empty);
		isWhiteFade = this.element[2] == "White" ? true : false;
		if(this.element.Length >= 4)
		{
			this.texName = this.element[3];
		}
		else
		{
			this.texName = "Default";
		}

		if(!SingletonMonoBehaviour<FadeCamera>.Instance)
		{
			ResourcesCommon.RootDir = "NotAssetBundle/";
			GameObject.Instantiate(ResourcesCommon.LoadPrefab("Prefabs/FadeCamera/FadeCamera"));
		}

		// ResourcesCommon.RootDir is shared static state, so it is set before each load whatever
		// earlier code left there.
		ResourcesCommon.RootDir = "NotAssetBundle/";
		this.fadeTexture = ResourcesCommon.LoadTexture ("Textures/" + texName);

	}
	

	/// <summary>
	/// Skipping makes the duration 0. The callback sets isFadeFinish, which Update returns, so the
	/// command advances on its own when the FadeCamera reports completion.
	/// </summary>
	public override void Init ()
	{
		time = float.Parse(element[1]);
		if(IsSkip)
		{
			time = 0.0f;
		}

		SingletonMonoBehaviour<FadeCamera>.Instance.UpdateMaskTexture(fadeTexture);
		SingletonMonoBehaviour<FadeCamera>.Instance.FadeOut(time, isWhiteFade, () => 
		                                                    {
																isFadeFinish = true;
		                                                    });

	}
	
	public override bool Update ()
	{
		return isFadeFinish;
	}
	
	public override void End(){

	}
}

public class FadeIn : ScriptFunction 
{
	Texture fadeTexture;
	
	string texName;
	float time;
	bool isWhiteFade;
	bool isFadeFinish;
	
	/// <summary>
	/// Same as FadeOut, but colour and texture are both optional: with fewer than three fields it
	/// uses a non-white fade and the Default texture.
	/// </summary>
	public FadeIn(string[] element, bool isSkip) : base(element ,isSkip)
	{
		is_update = true;
		is_continue = true;
		this.element[1] = this.element[1].Replace("秒", string.Empty);
		if(this.element.Length >= 3)
		{
			isWhiteFade = this.element[2] == "White" ? true : false;
			this.texName = this.element.Length >= 4 ? this.element[3] : "Default";
		}
		else
		{
			isWhiteFade = false;
			this.texName = "Default";
		}
		
		if(!SingletonMonoBehaviour<FadeCamera>.Instance)
		{
			ResourcesCommon.RootDir = "NotAssetBundle/";
			GameObject.Instantiate(ResourcesCommon.LoadPrefab("Prefabs/FadeCamera/FadeCamera"));
		}

		ResourcesCommon.RootDir = "NotAssetBundle/";
		this.fadeTexture = ResourcesCommon.LoadTexture ("Textures/" + texName);
	}
	
	
	public override void Init ()
	{
		time = float.Parse(element[1]);
		if(IsSkip)
		{
			time = 0.0f;
		}

		SingletonMonoBehaviour<FadeCamera>.Instance.UpdateMaskTexture(fadeTexture);
		SingletonMonoBehaviour<FadeCamera>.Instance.FadeIn(time, isWhiteFade, () => 
		  {
				isFadeFinish = true;
		  });
		
	}
	
	public override bool Update ()
	{
		return isFadeFinish;
	}
	
	public override void End()
	{
		
	}
}

public class _FadeOut : ScriptFunction 
{
	GameObject fade_bg;
	Color color;
	float time;
	/// <summary>
	/// Fades the scene's fade_bg sprite rather than the FadeCamera, enabling its renderer at
	/// construction.
	/// </summary>
	public _FadeOut(string[] element, bool isSkip) : base(element ,isSkip)
	{
		is_update = true;
		is_continue = true;
		fade_bg = GameObject.Find("fade_bg");
		fade_bg.GetComponent<SpriteRenderer>().enabled = true;
		this.element[1] = this.element[1].Replace("秒", string.Empty);
	}
	
	
	/// <summary>
	/// An element[2] of Black starts from transparent black, any other value from transparent
	/// white.
	/// </summary>
	public override void Init ()
	{
		time = float.Parse(element[1]);
		if(IsSkip)
		{
			time = 0.0f;
		}
		string str_color = element[2];
		if(str_color == "Black")
		{ 		color = new Color(0,0,0,0);		}
		else
		{ 		color = new Color(1,1,1,0);		}

		fade_bg.renderer.material.color = color;
	}
	
	/// <summary>
	/// Issues the fade to alpha 1 each tick and finishes once the material alpha reaches 1.
	/// </summary>
	public override bool Update ()
	{
		iTween.FadeTo(fade_bg ,iTween.Hash("alpha" , 1.0f , "time", time, "easetype", iTween.EaseType.linear));
		color = fade_bg.renderer.material.color;
		if(color.a >= 1.0f)
		{		return true;	}

		return false;
	}
	
	/// <summary>
	/// Sets full opacity in the chosen colour so the final colour is exact wherever the tween
	/// stopped.
	/// </summary>
	public override void End()
	{
		string str_color = element[2];
		iTween.Stop(fade_bg);
		if(str_color == "Black")
		{ 		color = new Color(0,0,0,1);		}
		else
		{ 		color = new Color(1,1,1,1);		}
		
		fade_bg.renderer.material.color = color;
	}
}

public class _FadeIn : ScriptFunction 
{
	GameObject fade_bg;
	Color color;
	float time;
	public _FadeIn(string[] element, bool isSkip) : base(element ,isSkip)
	{
		is_continue = true;
		is_update =true;
		fade_bg = GameObject.Find("fade_bg");
		fade_bg.GetComponent<SpriteRenderer>().enabled = true;
		this.element[1] = this.element[1].Replace("秒", string.Empty);
	}
	
	
	public override void Init ()
	{
		time = float.Parse(element[1]);
		if(IsSkip)
		{
			time = 0.0f;
		}
	}
	
	/// <summary>
	/// Fades from whatever colour fade_bg holds down to alpha 0; End forces alpha 0.
	/// </summary>
	public override bool Update ()
	{
		iTween.FadeTo(fade_bg ,iTween.Hash("alpha" , 0.0f , "time", time, "easetype", iTween.EaseType.linear));
		color = fade_bg.renderer.material.color;
		if(color.a <= 0.0f)
		{			return true;		}		 
		return false;
	}

	public override void End()
	{
		iTween.Stop(fade_bg);
		Common.SetMaterialAlpha(fade_bg , 0.0f);
	}
}

public class _FadeColor : ScriptFunction 
{
	GameObject fade_bg;
	Color toColor;
	float time;
	public _FadeColor(string[] element, bool isSkip) : base(element, isSkip)
	{
		is_continue = true;
		is_update =true;
		fade_bg = GameObject.Find("fade_bg");
		fade_bg.GetComponent<SpriteRenderer>().enabled = true;
		this.element[1] = this.element[1].Replace("秒", string.Empty);
	}
	
	
	/// <summary>
	/// An element[2] of Black targets Color.black, any other value Color.white.
	/// </summary>
	public override void Init ()
	{
		time = float.Parse(element[1]);
		if(IsSkip)
		{
			time = 0.0f;
		}
		string str_color = element[2];
		if(str_color == "Black")
		{ 		toColor = Color.black;		}
		else
		{ 		toColor = Color.white;		}
	}
	
	/// <summary>
	/// Finishes when the material colour equals the target.
	/// </summary>
	public override bool Update ()
	{
		iTween.ColorTo(fade_bg ,toColor , time);
		if(fade_bg.renderer.material.color == toColor)
		{	return true; 	}
		return false;
	}
	
	public override void End()
	{
		iTween.Stop(fade_bg);
	}
}

/// <summary>
/// 背景変更
/// </summary>
public class ChangeBg : ScriptFunction 
{
	public ChangeBg(string[] element) : base(element)
	{
		is_update = false;
		is_continue = true;
	}
	
	/// <summary>
	/// Destroys everything under BG and instantiates bg_ plus element[1] under it at the prefab's
	/// world position.
	/// </summary>
	public override void Init () 
	{
		string str = element[1];
		GameObject bg = GameObject.Find("BG");
		Common2D.DestroyChildlen(bg);

		ResourcesCommon.RootDir = "NotAssetBundle/";
		GameObject load_prefab = (GameObject)GameObject.Instantiate(ResourcesCommon.LoadPrefab("Prefabs/Scene/Adventure/bg/bg_"+str));
		Common2D.SetParentToObject (bg, load_prefab, load_prefab.transform.position);
	}
	
	public override bool Update ()
	{
		return true;
	} 
	
	public override void End(){}
}

/// <summary>
/// スティル表示
/// </summary>
public class DispStill : ScriptFunction 
{
	/// <summary>
	/// is_continue false, so once the still is shown the controller waits for a click or skip.
	/// </summary>
	public DispStill(string[] element) : base(element)
	{
		is_update = true;
		is_continue = false;
	}
	
	/// <summary>
	/// Like ChangeBg but loads a still_ prefab and uses its local position.
	/// </summary>
	public override void Init () 
	{
		string str = element[1];
		GameObject bg = GameObject.Find("BG");
		Common2D.DestroyChildlen(bg);
		ResourcesCommon.RootDir = "NotAssetBundle/";
		GameObject load_prefab = (GameObject)GameObject.Instantiate(ResourcesCommon.LoadPrefab("Prefabs/Scene/Adventure/still/still_"+str));
		Common2D.SetParentToObject (bg, load_prefab, load_prefab.transform.localPosition);
	}
	
	public override bool Update ()
	{
		return true;
	}

	public override void End(){}
}

public class BustUpHide: ScriptFunction 
{
	GameObject[] character;
	int character_id;
	
	
	public BustUpHide(string[] element, GameObject[] characters) : base(element)
	{
		is_update = true;
		is_continue = true;
		character = characters;
	}
	
	public override void Init () 
	{
		character_id = int.Parse (element[1]);
	}
	
	/// <summary>
	/// Starts a 0.1 second alpha fade on each child of the character and reports done at once.
	/// </summary>
	public override bool Update ()
	{
		List<Transform> children = Common2D.GetChild (character [character_id]);
		foreach(Transform child in children)
		{
			iTween.FadeTo(child.gameObject, iTween.Hash("alpha" , 0.0f, "time", 0.1f, "easetype", iTween.EaseType.easeOutCirc));
		}
		return true; 
	}

	public override void End(){}
}

/// <summary>
/// フロートテキスト表示
/// </summary>
public class FloatMessage : ScriptFunction 
{
	string msg;
	GameObject textObj;
	TextObject3D textComp;

	/// <summary>
	/// is_continue stays false, so the floating text stays until a click or skip.
	/// </summary>
	public FloatMessage(string[] element) : base(element)
	{
		is_update = true;
		this.msg = element[1]; 
	}

	/// <summary>
	/// The text is shown fully at once rather than revealed step by step.
	/// </summary>
	public override void Init () 
	{		
		ResourcesCommon.RootDir = "NotAssetBundle/";
		textObj = (GameObject)GameObject.Instantiate(ResourcesCommon.LoadPrefab("Prefabs/Scene/Adventure/Object/AdvFloatText"));
		textComp = textObj.GetComponent<TextObject3D>();
		textComp.SetText(msg);
		textComp.is_full_disp = true;
	}

	public override bool Update ()
	{
		return true;
	}
	
	public override void End()
	{
		// DontRequireReceiver means nothing fails if the text object has no FadeOut handler.
		textObj.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
	}
}

public class StopSound : ScriptFunction 
{
	/// <summary>
	/// Stops sound during construction; is_update keeps its default false, so the controller ends
	/// this command at once.
	/// </summary>
	public StopSound(string[] element) : base(element)
	{
		SoundManager.Instance.StopSound();
	}
	
	public override void Init () 
	{}
	
	public override bool Update ()
	{	
		return true;
	}
	
	public override void End(){}
}
