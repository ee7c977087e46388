/*
 * Holds one name string, which starts as the literal text "null", not a null reference.
 */
using UnityEngine;

/// <summary>
/// ユーザーが選んだ（タッチした）オブジェクトの名前。何も選んでいない時は "null"
/// </summary>
public class UserSelectInfo
{
	private string sellected_object_name = "null";

	public string GetSellectedObjectName()
	{
		return sellected_object_name;
	}

	public void SetSellectedObjectName(string name)
	{
		sellected_object_name = name;
	}
}
