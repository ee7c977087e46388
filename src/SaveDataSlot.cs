/*
 * Holds one save slot: a single CharacterInfo and a flag, serialized by key through ISerializable.
 * New slots get the default character from CharacterMaster with every subject at level 1 and 0
 * exp; DataInit instead starts from character 2 with one subject raised to level 2.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// ゲーム進行状況を保存するデータ
/// </summary>
[Serializable()]
public class SaveDataSlot : ISerializable
{
    // キャラクター獲得履歴
    public CharacterInfo c_info;
	
	// ラストスパート？
	public bool is_last_revolution;
	
    public SaveDataSlot()
    {
        c_info = new CharacterInfo();
		
		SetDefaultData();
		
	}
	
    /// <summary>
    /// Deserializing skips SetDefaultData, so loaded values stay as saved.
    /// </summary>
    public SaveDataSlot(SerializationInfo info, StreamingContext ctx)
    {
        c_info = (CharacterInfo)info.GetValue("c_info", typeof(CharacterInfo));
        
		is_last_revolution = (bool)info.GetValue("is_last_revolution", typeof(bool));
    }

    public void SetDefaultData()
    {
        c_info.name = GameDefine.DEFAULT_CHARACTER_NAME;
        c_info.id = GameDefine.DEFAULT_CHARACTER_ID;
        CharacterMasterInfo ms_info = CharacterMaster.GetCharacterMasterById(c_info.id);
        CharacterLogic.SetMasterToCharacterInfo(ref c_info, ms_info);

        // Runs after the master data is copied in, so whatever that copy put into the exp and
        // level fields is overwritten.
        SetDefaultStatus();
    }
	
	public void DataInit(uint subject) 
	{
		c_info.name = GameDefine.DEFAULT_CHARACTER_NAME;
        c_info.id = 2;
        CharacterMasterInfo ms_info = CharacterMaster.GetCharacterMasterById(c_info.id);
        CharacterLogic.SetMasterToCharacterInfo(ref c_info, ms_info);

        SetDefaultStatus();
		// Comes after SetDefaultStatus so the reset to level 1 does not undo it.
		CharacterLogic.SetSubjectLevel(ref c_info, subject, 2);
	}
	public void SetDefaultStatus()
    {
        c_info.subject_1_exp = 0;
        c_info.subject_2_exp = 0;
        c_info.subject_3_exp = 0;
        c_info.subject_4_exp = 0;

        c_info.subject_1_level = 1;
        c_info.subject_2_level = 1;
        c_info.subject_3_level = 1;
        c_info.subject_4_level = 1;
        
		is_last_revolution = false;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext ctx)
    {
        info.AddValue("c_info", c_info);
		
		info.AddValue("is_last_revolution", is_last_revolution);

    }
	
    private void ExceptionAlertById(uint id)
    {
        if(id < 0)
        {
            Debug.Log("array( c_info ) out of index!");
        }
    }
	
    private CharacterInfo ExceptionAlertByCharacterInfo(CharacterInfo info)
    {
        return info;
    }

    /// <summary>
    /// The slot holds one CharacterInfo, which is returned for any id.
    /// </summary>
    public CharacterInfo GetCharacterInfoById(uint id)
    {
        ExceptionAlertById(id);
        return ExceptionAlertByCharacterInfo(c_info);
    }

    public void SetCharacterInfoById(CharacterInfo info)
    {
        ExceptionAlertById(info.id);
        
        // Replaces the slot's character; info.id does not choose a position.
        c_info = info;
    }
}
