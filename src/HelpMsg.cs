/*
 * Serves help titles and bodies from the HelpText asset, loaded by the static constructor into the
 * dictionary shared with other TextMsgManager subclasses; entries are "title#body", and the policy
 * body is split into pages on '@'.
 */
using System;
using UnityEngine;

public class HelpMsg : TextMsgManager {
	public enum HelpMsgType {
		AboutGenreAndBranch,
		AboutQuiz_2,
		AboutQuiz_4,
		AboutSkill,
		AboutGrow,
		AboutPolicy,
	}
	
	private const string DataName = "HelpText";
	
	static HelpMsg ()
	{
		ResourcesCommon.RootDir = "NotAssetBundle/"; 
		
		ReadTextAsset(ResourcesCommon.LoadTextAsset(DataName));
	}
	
	public static string GetContent(int index) {
		
		Array values = Enum.GetValues(typeof(HelpMsgType));
        string key = values.GetValue(index).ToString();
		string content = textContentDictionary[key];
		
		string[] words = content.Split('#');
		
		return words[1];
	}
	
	public static string GetHelpTitle(int index) {
		
		Array values = Enum.GetValues(typeof(HelpMsgType));
        string key = values.GetValue(index).ToString();
		string content = textContentDictionary[key];
		
		string[] words = content.Split('#');
		
		return words[0];
	}
	
	public static string[] GetPolicyContent() {
		// An enum argument does not convert to int, so this calls the inherited GetContent(object)
		// and gets the raw "title#body" text; the first page then still holds the title, which
		// GetPolicyContentByPageNum strips at '#'.
		string content = GetContent(HelpMsgType.AboutPolicy);
		string[] pages = content.Split('@');
		return pages;
	}
	
	public static string GetPolicyContentByPageNum(int page) {
		string pageContent = GetPolicyContent()[page];
		
		if (pageContent.Contains("#")) {
			return pageContent.Split('#')[1];
		}
		
		return pageContent;
	}
	
	public static int GetPolicyMaxPage() {
		return GetPolicyContent().Length;
	}
}
