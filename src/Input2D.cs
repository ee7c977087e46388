/*
 * On each left-button release, it builds a TouchData2D for the object under the pointer. OnTouchUp
 * goes to that object and then to each registered target, and receivers without the method are
 * skipped.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// タッチを離した時、タッチしたオブジェクトと登録した送信先にOnTouchUp(TouchData2D)を送る
/// </summary>
public class Input2D : MonoBehaviour
{
	private List<GameObject> send_targets = new List<GameObject>();

	public void AddSendTarget(GameObject target)
	{
		send_targets.Add(target);
	}

	void Update()
	{
		if (!Input.GetMouseButtonUp(0))
		{
			return;
		}
		TouchData2D touch_data = new TouchData2D(Common2D.GetTouchObject());
		// A release over empty space still reaches the registered targets, carrying a null target.
		if (touch_data.target != null)
		{
			touch_data.target.SendMessage("OnTouchUp", touch_data, SendMessageOptions.DontRequireReceiver);
		}
		foreach (GameObject target in send_targets)
		{
			// Destroyed targets compare equal to null in Unity and are skipped, but they stay in
			// the list.
			if (target != null)
			{
				target.SendMessage("OnTouchUp", touch_data, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

/// <summary>
/// タッチ情報（タッチしたオブジェクト）
/// </summary>
public class TouchData2D
{
	public GameObject target;

	public TouchData2D(GameObject target)
	{
		this.target = target;
	}
}
