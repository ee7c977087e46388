using UnityEngine;

/// <summary>
/// MonoBehaviourに便利メソッドを足した基底クラス
/// </summary>
public class ExtentionMonoBehaviour : MonoBehaviour
{
	/// <summary>
	/// 直下の子オブジェクトの数
	/// </summary>
	public int GetChildCount()
	{
		return transform.childCount;
	}
}
