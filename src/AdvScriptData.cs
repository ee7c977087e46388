/*
 * Holds adventure script data as a Unity asset: a list of elements, each a string array whose
 * first entry GetFuncNameByIndex returns and whose whole array GetFuncByIndex returns.
 */
using UnityEngine;

using System.Collections.Generic;

public class AdvScriptData :ScriptableObject
{
	//リスト型の復数の配列
	public List<AdvScriptElement> list = new List<AdvScriptElement>();

	
	//シリアライズ可能
	[System.Serializable]
	public class AdvScriptElement
	{
		//標準の配列
		public string[] funcElement;
	}

	//アドベンチャースクリプじ情報をリストごとゲット
	public  List<AdvScriptElement> GetScriptData(){
		return list;
	}
	
	//アドベンチャースクリプじ情報の個数をゲット
	public int GetScriptLength(){
		return list.Count;
	}

	//アドベンチャースクリプじ情報の１つをゲット
	public string[] GetFuncByIndex( int index ){
		return list[index].funcElement;
	}

	//アドベンチャースクリプじ情報の１つをゲット
	public string GetFuncNameByIndex( int index ){
		AdvScriptElement adv_script_element = list[ index ];
		// index must be below GetScriptLength(), and an element with an empty funcElement array
		// throws here.
		return adv_script_element.funcElement[0];
	}
}
