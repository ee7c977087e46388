/*
 * Serves skill names and descriptions from the SkillMsg text asset, each entry stored as
 * "name#description" in the dictionary shared through TextMsgManager.
 */
using System;
using UnityEngine;

// 資料と合わせる！
public class SkillMsg : TextMsgManager {
	public enum SkillMsgType {
		Skill_1 = 0,
		Skill_2,
		Skill_3,
		Skill_4,
		Skill_5,
		Skill_6,
	}
	
	private const string DataName = "SkillMsg";
	
	static SkillMsg ()
	{
		ResourcesCommon.RootDir = "NotAssetBundle/"; 
		
		ReadTextAsset(ResourcesCommon.LoadTextAsset(DataName));
	}
	
	public static string GetSkillName(int skillId) {
		// Skill ids are 1-based like GameDefine.SKILL_ID: id 1 maps to Skill_1, and 0 or anything
		// above 6 makes GetValue throw.
		skillId --;
		Array values = Enum.GetValues(typeof(SkillMsgType));
        string key = values.GetValue(skillId).ToString();
		string content = textContentDictionary[key];
		
		string[] words = content.Split('#');
		
		return words[0];
	}
	
	public static string GetSkillDescription(int skillId) {
		skillId --;
		Array values = Enum.GetValues(typeof(SkillMsgType));
        string key = values.GetValue(skillId).ToString();
		string content = textContentDictionary[key];
		
		string[] words = content.Split('#');
		
		return words[1];		
	}
}
