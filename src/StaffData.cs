/*
 * Plain serializable record: three public fields, no behaviour or checks.
 */
using UnityEngine;

/// <summary>
/// スタッフロール1場面分のデータ（背景、テキスト、スチル表示か）
/// </summary>
[System.Serializable]
public class StaffData
{
	public Sprite Bg;
	public TextAsset Text;
	public bool IsDispStill;
}
