using System;
using System.Collections.Generic;
using UnityEngine;

public class TextMsgManager {
	protected string AssetName;
	
	private static TextAsset pageTextContent;
	
	public static TextAsset PageTextContent {
		get {
			return pageTextContent;
		}
		set {
			pageTextContent = value;
		}
	}
	

#region For SkillMsg class
	/// <summary>
	/// Shared by every subclass, so keys from HelpText and SkillMsg must not repeat or Add throws.
	/// </summary>
	protected static Dictionary<string, string> textContentDictionary;
	
	static TextMsgManager() {
		textContentDictionary = new Dictionary<string, string>();
	}
	
	/// <summary>
	/// Each non-empty line is "key:value"; "//" in the value becomes a line break. A line without ':' throws,
	/// and text after a second ':' is dropped.
	/// </summary>
	public static void ReadTextAsset(TextAsset textAsset) {
		string[] contentWords = textAsset.text.Split(new char[]{'\n'}, StringSplitOptions.RemoveEmptyEntries);
		foreach (string word in contentWords) {
			string[] keyValuePair = word.Split(':');
			keyValuePair[1] = keyValuePair[1].Replace("//", "\n");
			textContentDictionary.Add(keyValuePair[0], keyValuePair[1]);
		}

	}
	
	public static string GetContent(System.Object keyType) {
		return textContentDictionary[keyType.ToString()];
	}

#endregion
	
}
