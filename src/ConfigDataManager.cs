/*
 * Persists the single ConfigData record to ConfigData.txt in the persistent data folder with
 * BinaryFormatter. Each helper loads the whole file, changes a field and saves it back, so edits
 * made to a ConfigData instance obtained earlier are not seen by later helper calls unless that
 * instance is passed to Save. I/O and format errors are logged rather than thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// ゲーム進行状況を保存するデータ
/// </summary>
public class ConfigDataManager
{
	public static string file_name = AppDefine.GameDataSavePath + "ConfigData.txt";
	public static bool isHighScoreMode = false;		
	
	public static void Save()
	{

	}

	public static void Load (string file_path)
	{

	}

	public static void Save(ConfigData data) {
        // FileMode.Create replaces any existing file; on failure the exception is only logged and
        // the caller is not told.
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
            UnityEngine.Debug.LogError(ex.Message);
                }
            }
	
	/// <summary>
	/// Returns a new ConfigData on any failure (missing file, bad data; logged), so callers below
	/// start over if the file is absent or unreadable.
	/// </summary>
	public static ConfigData Load() {
        try
        {
            using (Stream stream = File.Open(file_name, FileMode.Open)) {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new VersionDeserializationBinder();
            ConfigData data = (ConfigData)formatter.Deserialize(stream);
			
            return data;
            }
                } 
                catch (Exception ex) 
                {
            UnityEngine.Debug.LogError(ex.Message);
			
			return new ConfigData();
                }

	}

    public static bool IsExistsConfigData()
    {
        // ファイルが存在しているか確認
        if(File.Exists(file_name))
        {
            return true;
        }
        return false;
    }

    public static void CrateNewConfigData()
    {
        ConfigData config_data = new ConfigData();
        config_data.SetDefaultData();
        Save(config_data);
    }

    public static void CheckAndCreateConfigData()
    {
        // Only checks that the file exists; an unreadable file is kept, and Load will then hand
        // back a fresh ConfigData.
        if(!IsExistsConfigData())
        {
            CrateNewConfigData();
        }
    }
	
    public static bool IsPlayTutorial()
    {
        ConfigData config_data = Load();
        return config_data.IsPlayTutorial();
    }
	
	public static void UpdateDifficultLevel(uint condition) {
		ConfigData config_data = Load();
		// Writes only when the level rises, so lower or equal values cost a read but no write.
		if (config_data.IsOpenDifficultLevel(condition)) {
			config_data.QuizSelectCondition = condition;
			
			Save(config_data);
		}
	}

	
    public static void SetDefaultData(bool is_play_tutorial)
    {
        // Character and unlock flags survive; only the play flags and difficulty are reset before
        // the tutorial flag is set.
        ConfigData config_data = Load();
        config_data.SetDefaultData();
		config_data.is_play_tutorial = is_play_tutorial;
        Save(config_data);
    }
}
