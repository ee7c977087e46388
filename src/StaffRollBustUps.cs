/*
 * Plain serializable holder of one int list, with no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スタッフロール1本分の、場面ごとのバストアップのキャラクターIDリスト
/// </summary>
[System.Serializable]
public class StaffRollBustUps
{
	public List<int> BustUpIDList;
}
