/*
 * Reads and writes the four-slot SaveData file with BinaryFormatter. Slot writes load the whole
 * file, change one slot and save the whole file back. Failures are logged with the full exception
 * text, and a failed read turns into a fresh SaveData rather than an exception.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// ゲーム進行状況を保存するデータ
/// </summary>
public class SaveDataManager
{
	public const uint DEFAULT_SLOT_NUM = 0u;

	public static string file_name = AppDefine.GameDataSavePath + "SaveData.txt";
	
	public static void Save()
	{

	}

	public static void Load (string file_path)
	{

	}
	
	public static void Save(SaveData data) {
        try
        {
            // セーブデータを削除
            using (Stream stream = File.Open(file_name, FileMode.Create)) {
            BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = new VersionDeserializationBinder();
            formatter.Serialize(stream, data);
            }
                } 
                catch (Exception ex) 
                {
			UnityEngine.Debug.LogError(ex.ToString());
                }
            }
	
	/// <summary>
	/// Returns a new SaveData on any failure (logged), so the slot helpers below start over if the
	/// file is missing or unreadable.
	/// </summary>
	public static SaveData Load() {
        try
        {
            using (Stream stream = File.Open(file_name, FileMode.Open)) {
            BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = new VersionDeserializationBinder();
            SaveData data = (SaveData)formatter.Deserialize(stream);
			
            return data;
            }
                } 
                catch (Exception ex) 
                {
			UnityEngine.Debug.LogError(ex.ToString());
			
			return new SaveData();
                }

	}

    public static bool IsExistsSaveData()
    {
        // ファイルが存在しているか確認
        if(File.Exists(file_name))
        {
            return true;
        }
        return false;
    }

    public static void CrateNewSaveData()
    {
        SaveData data = new SaveData();
        Save(data);
    }

    public static void CheckAndCreateSaveData()
    {
        // Only a missing file triggers creation; an existing unreadable file is left as is.
        if(!IsExistsSaveData())
        {
            CrateNewSaveData();
        }
    }
	
	/// <summary>
	/// Resets slot_num in the saved data (a new SaveData if there is none) and saves it; the other
	/// slots are kept.
	/// </summary>
	public static void CrateNewSaveDataSlot(uint slot_num)
    {
        SaveData data = IsExistsSaveData() ? Load() : new SaveData();
		data.slot[slot_num].SetDefaultData();
        Save(data);
    }
	
    public static SaveDataSlot LoadSaveDataSlot(uint slot_num)
    {
		SaveData save_data = Load();
        // slot_num must be 0 to 3; larger values throw IndexOutOfRangeException.
        return save_data.slot[slot_num];
    }

    public static void SaveSaveDataSlot(uint slot_num, SaveDataSlot slot_data)
    {
		// If the file cannot be read, Load returns new default data, so this write puts defaults
		// into the other three slots.
		SaveData save_data = Load();
		
		save_data.slot[slot_num] = slot_data;
		
		Save (save_data);
    }


    public static void SetDefaultData(uint slot_num = DEFAULT_SLOT_NUM)
    {
        // Loads the file twice, here and inside SaveSaveDataSlot, and writes once; the reset slot
        // replaces whatever is stored at slot_num.
        SaveDataSlot save_data = LoadSaveDataSlot(slot_num);
        save_data.SetDefaultData();
        SaveSaveDataSlot(slot_num, save_data);
    }

    public static CharacterInfo GetCharacterInfo(uint slot_num = DEFAULT_SLOT_NUM)
    {
        SaveDataSlot save_data = LoadSaveDataSlot(slot_num);
        // Reads the file on every call and returns the deserialized object, so edits to it are not
        // stored unless the slot is passed back through SaveSaveDataSlot.
        return save_data.c_info;
    }
		

}
