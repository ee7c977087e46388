/*
 * Small static helpers used across scenes: array lookup, string splitting and wrapping, CSV
 * parsing of a TextAsset, material alpha changes, and get-or-add of a component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// どこからでも使う小さな処理
/// </summary>
public static class Common
{
	//ダイアログの結果（関数テーブルのインデックス）
	public enum YesNo : uint
	{
		/// <summary>
		/// Yes is 0 and No is 1, so the values index a two-entry table in that order.
		/// </summary>
		Yes = 0,
		No,
	}

	//配列の中の文字列の位置（なければ -1）
	public static int _IndexOf(string[] array, string value)
	{
		return Array.IndexOf(array, value);
	}

	//区切り文字で分ける
	public static string[] GetStringSplitBySepareter(string str, char separater)
	{
		return str.Split(separater);
	}

	//CSVのテキストを行ごとの列の配列にする（空行は飛ばす）
	public static List<string[]> GetCSVFormatData(TextAsset text_asset)
	{
		List<string[]> datas = new List<string[]>();
		foreach(string line in text_asset.text.Split('\n'))
		{
			// Stripping '\r' makes CRLF files parse like LF ones. A line holding only "\r" becomes
			// empty and is skipped.
			string row = line.TrimEnd('\r');
			if(row.Length == 0)
			{
				continue;
			}
			// Every comma starts a new column, including commas inside quotes.
			datas.Add(row.Split(','));
		}
		return datas;
	}

	//どれかの文字列が max_length 文字より長ければ true
	public static bool CheckLengthStrings(string[] strs, int max_length)
	{
		foreach(string str in strs)
		{
			if(str.Length > max_length)
			{
				return true;
			}
		}
		return false;
	}

	//line_length 文字ごとに改行を入れる
	public static string InsertNewLine(string text, int line_length)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for(int i = 0; i < text.Length; i++)
		{
			// With line_length 3, "abcdefg" becomes "abc\ndef\ng". No newline goes before the
			// first character or after the last.
			if(i > 0 && i % line_length == 0)
			{
				sb.Append('\n');
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	//マテリアルの透明度を変える
	public static void SetMaterialAlpha(GameObject obj, float alpha)
	{
		Renderer renderer = obj.GetComponent<Renderer>();
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
	}

	//コンポーネントがなければ追加する
	public static T SafeAddComponent<T>(GameObject obj) where T : Component
	{
		T component = obj.GetComponent<T>();
		// An existing component is reused, so repeated calls never add a second one.
		if(component == null)
		{
			component = obj.AddComponent<T>();
		}
		return component;
	}
}
