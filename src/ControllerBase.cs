/*
 * Base for the scene controllers: gives access to the saved game in slot 0 and to the config data,
 * and builds character bust-up objects from the character asset bundle. Each save helper loads the
 * whole slot or config, changes one value and writes it back, so the other values in it are kept.
 * Each getter loads afresh, so nothing is cached between calls.
 */
using UnityEngine;

public class ControllerBase {

	// Constructor
	public ControllerBase () {
	}
	
	/// <summary>
	/// セーブデータからキャラクター情報を取得する
	/// </summary>
	/// <returns>CharacterInfo</returns>
	public CharacterInfo GetCharacterInfo(){
		//ユーザーのキャラクター情報をセーブデータから取得する（決め打ちで0番目のデータ）
		CharacterInfo character_info = SaveDataManager.LoadSaveDataSlot(0).c_info;
		return character_info;
	}

	/// <summary>
	/// セーブデータから革命完了フラグを取得する
	/// </summary>
	/// <returns>bool</returns>
	public bool GetIsLastRevolution(){
		//ユーザーの最終革命フラグをセーブデータから取得する（決め打ちで0番目のデータ）
		return SaveDataManager.LoadSaveDataSlot(0).is_last_revolution;
	}

	/// <summary>
	/// セーブデータからユーザーのキャラクターIDを取得する
	/// </summary>
	/// <returns>IDのuint</returns>
	public uint GetUserCharacterId(){
		//ユーザーのキャラクター情報をセーブデータから取得してIDを返す（決め打ちで0番目のデータ）
		return SaveDataManager.LoadSaveDataSlot(0).c_info.id;
	}

	/// <summary>
	/// Loading the slot first keeps is_last_revolution and the rest of the slot; only c_info is
	/// replaced before the slot is written back.
	/// </summary>
	public void SaveCharacterInfo(CharacterInfo character_info){
		//ユーザーのキャラクター情報を上書きして保存する（決め打ちで0番目のデータ）
		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot (0);
		slot.c_info = character_info;
		SaveDataManager.SaveSaveDataSlot (0, slot);
	}

	/// <summary>
	/// Same load, change and save pattern as SaveCharacterInfo, so c_info in the slot is kept.
	/// </summary>
	public void SaveIsLastRevolution(bool is_last_revolution){
		//ユーザーの最終革命フラグを上書きして保存する（決め打ちで0番目のデータ）
		SaveDataSlot slot = SaveDataManager.LoadSaveDataSlot (0);
		slot.is_last_revolution = is_last_revolution;
		SaveDataManager.SaveSaveDataSlot (0, slot);
	}

	/// <summary>
	/// 設定情報を保存する
	/// </summary>
	public void SaveConfigData(ConfigData donfig_data){
		ConfigDataManager.Save (donfig_data);
	}

	/// <summary>
	/// 設定情報を取得する
	/// </summary>
	public ConfigData GetConfigData(){
		return ConfigDataManager.Load ();
	}

	// 条件を取得する
	public uint GetSelectCondition(){
		ConfigData config_data = ConfigDataManager.Load ();
		return config_data.QuizSelectCondition;
	}

	// 条件を上書きして保存する
	public void SetSelectCondition(uint condition){
		// Load then save so the other config settings survive; the condition is stored as given,
		// even if it is lower than before.
		ConfigData config_data = ConfigDataManager.Load ();

		config_data.QuizSelectCondition = condition;
		ConfigDataManager.Save (config_data);
	}

	// 引数の条件に達していればクリアしてる
	public bool IsOpenedDifficult(uint condition){
		ConfigData config_data = ConfigDataManager.Load ();

		// True once the stored condition has reached the argument, e.g. stored 3 and
		// argument 3 gives true, stored 2 and argument 3 gives false.
		if (config_data.QuizSelectCondition >= condition) {
			//クリアしてる
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// The asset path is the id followed by /adventure/ADV_BU, so id 12 loads 12/adventure/ADV_BU.
	/// The new object has no parent yet, so its local position is also its world position.
	/// </summary>
	public GameObject CreateCharacterAdvBustUp(uint character_id, Vector3 pos){
		GameObject character = (GameObject)Object.Instantiate( (GameObject)AssetBundleManager.Load(AssetBundleManager.CHARACTER_ASSET_BUNDLE, character_id + "/adventure/ADV_BU") );
		character.transform.localPosition = pos;
		return character;
	}

	/// <summary>
	/// character_data_root is inserted between the id and BUSTUP, so id 3 with root "adv/" loads
	/// 3/adv/BUSTUP.
	/// </summary>
	protected void SetAndLoadCharacterAsset(string root_name, int character_id, string character_data_root = ""){
		//バストアップをセットする
		GameObject character = (GameObject)Object.Instantiate( (GameObject)AssetBundleManager.Load(AssetBundleManager.CHARACTER_ASSET_BUNDLE, character_id + "/" + character_data_root + "BUSTUP") );
		// GameObject.Find looks up an active object with this name, and the new bust-up is
		// attached under it with a zero vector passed as the position.
		GameObject character_root = GameObject.Find(root_name);
		Common2D.SetParentToObject(character_root, character, new Vector3(0.0f, 0.0f, 0.0f));
	}
}
