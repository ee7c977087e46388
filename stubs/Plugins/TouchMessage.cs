// Stand-in for the touch event the scenes' icons were wired with in the Inspector (the scenes are not here; Title's
// OnTouchTweetIcon, OnTouchLineIcon and OnTouchPrevAppLink have no caller in src/): when a tap is released on this
// object's collider, sends `message` to the object tagged GameController.
using UnityEngine;

public class TouchMessage : MonoBehaviour
{
	public string message = "";

	void Update()
	{
		if (!Input.GetMouseButtonUp(0) || Camera.main == null) return;
		Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		if (hit != null && hit.gameObject == gameObject)
			GameObject.FindWithTag("GameController").SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}
}
