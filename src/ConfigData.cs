/*
 * Holds game-wide settings and progress: per-character flags, the highest unlocked quiz
 * difficulty, first-play and tutorial flags, and unlock notice flags. It is written with
 * BinaryFormatter through custom ISerializable members, so the key names in GetObjectData and in
 * the deserializing constructor must stay identical, and a field added to one must be added to the
 * other.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// ゲーム進行状況を保存するデータ
/// </summary>
[Serializable()]
public class ConfigData : ISerializable
{
    public bool[] character_get_info;
	public bool[] is_open_ending;
	private uint quiz_select_condition;
	public bool[] is_show_character_info;

    public bool is_play_first;
    public bool is_play_tutorial;
	
	public bool[] isShowUnlockDifficultAdv;
	public ConfigData()
    {
        // Both per-character arrays get MAX_CHARACTER (17) slots and are indexed by character id
        // minus one.
        character_get_info = new bool[
            (uint)GameDefine.MAX_CHARACTER];

		is_show_character_info = new bool[
			(uint)GameDefine.MAX_CHARACTER];
		
		// Five entries, one per QUIZ_SELECT_CONDITION value from START (0) to HARD_4 (4), indexed
		// directly by condition.
		isShowUnlockDifficultAdv = new bool[5];
		
		quiz_select_condition = 0;
    }

    /// <summary>
    /// Every key is read with GetValue, which throws SerializationException when a key is absent,
    /// so a file written before a key existed cannot load.
    /// </summary>
    public ConfigData(SerializationInfo info, StreamingContext ctx)
    {
        character_get_info = (bool[])info.GetValue("character_get_info", typeof(bool[]));
		is_open_ending = (bool[])info.GetValue("is_open_ending", typeof(bool[]));
		is_show_character_info = (bool[])info.GetValue("is_show_character_info", typeof(bool[]));

        is_play_first = (bool)info.GetValue("is_play_first", typeof(bool));
        is_play_tutorial = (bool)info.GetValue("is_play_tutorial", typeof(bool));
        
		isShowUnlockDifficultAdv = (bool[])info.GetValue("isShowUnlockDifficultAdv", typeof(bool[]));
		
		quiz_select_condition =(uint)info.GetValue("quiz_select_condition", typeof(uint));

    }
	
	public uint QuizSelectCondition {
		get {
			return quiz_select_condition;
		}
		set {
			quiz_select_condition = value;
		}
	}
	
    public void GetObjectData(SerializationInfo info, StreamingContext ctx)
    {
        info.AddValue("character_get_info", character_get_info);
		info.AddValue("is_open_ending", is_open_ending);
		info.AddValue("is_show_character_info", is_show_character_info);

        info.AddValue("is_play_first", is_play_first);
        info.AddValue("is_play_tutorial", is_play_tutorial);
        
		info.AddValue("isShowUnlockDifficultAdv", isShowUnlockDifficultAdv);
		
		info.AddValue("quiz_select_condition", quiz_select_condition);

    }

    /// <summary>
    /// Resets only the two play flags and the difficulty; all arrays keep their contents.
    /// </summary>
    public void SetDefaultData()
    {
        is_play_first = false;
        is_play_tutorial = false;
		quiz_select_condition = 0;
    }

    // キャラクターをゲットしているか
    public bool[] GetCharacterGetInfo()
    {
        return character_get_info;
    }
    
    // キャラクターをゲットしているか
    public bool GetCharacterGetInfoById(uint character_id)
    {
        // Ids are 1-based: id 1 reads element 0 and id 17 element 16, while id 0 wraps the uint to
        // 4294967295 and throws IndexOutOfRangeException.
        return character_get_info[character_id - 1];
    }

    // キャラクターをゲットしていたら保存
    public void SetCharacterGetInfo(uint character_id, bool is_get)
    {
        character_get_info[character_id - 1] = is_get;
    }

    // キャラクター新規取得時に特別画面を表示するかどうか
    public bool GetIsShowCharacterInfoById(uint character_id)
    {
        return is_show_character_info[character_id - 1];
    }

	// Show unlock difficult adv
	public bool GetIsShowUnlockDifficultAdv(uint condition) {
		return isShowUnlockDifficultAdv[condition];
	}
	
	public void SetIsShowUnlockDifficultAdv(uint condition, bool isShow) {
		isShowUnlockDifficultAdv[condition] = isShow;
	}
	
	public bool IsOpenDifficultLevel(uint condition) {
		// The test is strictly greater, so UpdateDifficultLevel only ever raises the stored level:
		// with 2 stored, 1 and 2 leave it at 2 and 3 sets it to 3.
		if (condition > QuizSelectCondition) {
			return true;
		}
		
		return false;
	}
	
	public void UpdateDifficultLevel(uint difficultLevel) {
		if (IsOpenDifficultLevel(difficultLevel)) {
			QuizSelectCondition = difficultLevel;
		}
	}
	
	
    // キャラクター新規取得時に特別画面を表示するかどうか
    public void SetIsShowCharacterInfo(uint character_id, bool is_show)
    {
        is_show_character_info[character_id-1] = is_show;
    }

    public bool IsPlayFirst()
    {
        return is_play_first;
    }

    public bool IsPlayTutorial()
    {
        return is_play_tutorial;
    }

}
