/*
 * Stores one character's saved state and serialises it through ISerializable: the ids of the
 * characters it can become, a branch flag with two branch subjects, name fields, level data, a
 * skill, and a level and an experience value for each of five subjects. The deserialising
 * constructor and GetObjectData use the same 25 key strings with the same types. A field added to
 * one must be added to the other under an identical key. Otherwise its value is either never saved
 * or never read back.
 */
using UnityEngine;
using System.Runtime.Serialization;

//キャラクター情報
[System.Serializable()]
public class CharacterInfo : ISerializable {

	/// <summary>
	/// Used when building a fresh instance rather than reading saved data; fields keep their
	/// defaults, numbers zero and strings null.
	/// </summary>
	public CharacterInfo() { }

	/// <summary>
	/// Called by the formatter when reading saved data. Each GetValue type must match what
	/// GetObjectData wrote; for example, is_branch is a byte, not a uint. A key absent from older
	/// saved data makes GetValue throw, so a newly added field cannot be read from data written
	/// before it existed.
	/// </summary>
	public CharacterInfo ( SerializationInfo info, StreamingContext ctx ){
		id						 = (uint)info.GetValue("id", typeof(uint));					//キャラクターID
		next_id_1				 = (uint)info.GetValue("next_id_1", typeof(uint));				//次のキャラクターのID（複数IDの場合は最初のを入れる）
		next_id_2				 = (uint)info.GetValue("next_id_2", typeof(uint));				//次のキャラクターのID（複数IDの場合の２個目のIDを入れる）
		is_branch				 = (byte)info.GetValue("is_branch", typeof(byte));				//分岐フラグ
		next_character_subject_1 = (uint)info.GetValue("next_character_subject_1", typeof(uint));// キャラクターの分岐時の科目
		next_character_subject_2 = (uint)info.GetValue("next_character_subject_2", typeof(uint));// キャラクターの分岐時の科目
		character_type			 = (uint)info.GetValue("character_type", typeof(uint));			//キャラクタータイプ
		name					 = (string)info.GetValue("name", typeof(string));				//名前
		yomi					 = (string)info.GetValue("yomi", typeof(string));				//読み方
		thumbnail				 = (string)info.GetValue("thumbnail", typeof(string));			//サムネイル
		level					 = (uint)info.GetValue("level", typeof(uint));					//レベル
		max_level				 = (uint)info.GetValue("max_level", typeof(uint));				//最大レベル
		next_revolution_level	 = (uint)info.GetValue("next_revolution_level", typeof(uint));	//次の革命レベル
		skill_id				 = (uint)info.GetValue("skill_id", typeof(uint));				//スキルID
		skill_type				 = (uint)info.GetValue("skill_type", typeof(uint));				//スキルタイプ
		subject_1_level			 = (uint)info.GetValue("subject_1_level", typeof(uint));		//[科目]国語レベル	
		subject_2_level			 = (uint)info.GetValue("subject_2_level", typeof(uint));		//[科目]数学レベル	
		subject_3_level			 = (uint)info.GetValue("subject_3_level", typeof(uint));		//[科目]英語レベル	
		subject_4_level			 = (uint)info.GetValue("subject_4_level", typeof(uint));		//[科目]理科レベル	
		subject_5_level			 = (uint)info.GetValue("subject_5_level", typeof(uint));		//[科目]社会レベル	
		subject_1_exp			 = (float)info.GetValue("subject_1_exp", typeof(float));		//[科目]国語経験値	
		subject_2_exp			 = (float)info.GetValue("subject_2_exp", typeof(float));		//[科目]数学経験値	
		subject_3_exp			 = (float)info.GetValue("subject_3_exp", typeof(float));		//[科目]英語経験値	
		subject_4_exp			 = (float)info.GetValue("subject_4_exp", typeof(float));		//[科目]理科経験値	
		subject_5_exp			 = (float)info.GetValue("subject_5_exp", typeof(float));		//[科目]社会経験値	
	}

	/// <summary>
	/// Writes every field under its own name; the keys here are exactly the ones the constructor
	/// above reads back.
	/// </summary>
	public void GetObjectData( SerializationInfo info, StreamingContext ctx ){
		info.AddValue("id", id);													//キャラクターID
		info.AddValue("next_id_1", next_id_1);										//次のキャラクターのID
		info.AddValue("next_id_2", next_id_2);										//次のキャラクターのID
		info.AddValue("is_branch", is_branch);										//分岐フラグ
		info.AddValue("next_character_subject_1", next_character_subject_1);		//キャラクターの分岐科目
		info.AddValue("next_character_subject_2", next_character_subject_2);		//キャラクターの分岐科目
		info.AddValue("character_type",character_type);								//キャラクタータイプ
		info.AddValue("name", name);		//名前
		info.AddValue("yomi", yomi);		//読み方
		info.AddValue("thumbnail", thumbnail);		//サムネイル
		info.AddValue("level", level);		//レベル
		info.AddValue("max_level", max_level);		//最大レベル
		info.AddValue("next_revolution_level", next_revolution_level);		//次の革命レベル
		info.AddValue("skill_id", skill_id);//スキルID
		info.AddValue("skill_type", skill_type);//スキルタイプ
		info.AddValue("subject_1_level", subject_1_level);			//[科目]国語レベル	
		info.AddValue("subject_2_level", subject_2_level);			//[科目]数学レベル	
		info.AddValue("subject_3_level", subject_3_level);			//[科目]英語レベル	
		info.AddValue("subject_4_level", subject_4_level);			//[科目]理科レベル	
		info.AddValue("subject_5_level", subject_5_level);			//[科目]社会レベル	
		info.AddValue("subject_1_exp", subject_1_exp);				//[科目]国語経験値	
		info.AddValue("subject_2_exp", subject_2_exp);				//[科目]数学経験値	
		info.AddValue("subject_3_exp", subject_3_exp);				//[科目]英語経験値	
		info.AddValue("subject_4_exp", subject_4_exp);				//[科目]理科経験値	
		info.AddValue("subject_5_exp", subject_5_exp);				//[科目]社会経験値	
	}

	//キャラクターの情報
	public uint id;

	//次のキャラクターの１つ目のID
	public uint next_id_1;
	
	//次のキャラクターの２つ目のID
	public uint next_id_2;
	
	//ADV用の分岐フラグ
	public byte is_branch;
	
	//次のキャラクターの分岐時の科目
	public uint next_character_subject_1;
	/// <summary>
	/// Saved and loaded under its own key, like next_character_subject_1.
	/// </summary>
	public uint next_character_subject_2;
	
	//キャラクター
	public uint character_type;
	
	//キャラクター名
	public string name;

	//読み方
	public string yomi;
	
	//サムネイルのID
	public string thumbnail;

	//レベル
	public uint level;
	
	//最大レベル
	public uint max_level;
	
	//次の革命レベル
	public uint next_revolution_level;

	//スキル情報
	public uint skill_id;
	/// <summary>
	/// Saved separately from skill_id; nothing here checks one against the other.
	/// </summary>
	public uint skill_type;

	//科目レベル
	public uint subject_1_level;
	/// <summary>
	/// Subjects are numbered 1 to 5, and the constructor's comments name them: 1 Japanese, 2
	/// mathematics, 3 English, 4 science, 5 social studies.
	/// </summary>
	public uint subject_2_level;
	public uint subject_3_level;
	public uint subject_4_level;
	public uint subject_5_level;
	
	//科目経験値
	public float subject_1_exp;
	/// <summary>
	/// Experience is a float while levels are uint, so a fractional amount of experience survives a
	/// save and load.
	/// </summary>
	public float subject_2_exp;
	public float subject_3_exp;
	public float subject_4_exp;
	public float subject_5_exp;
}
