/*
 * Reads mouse button 0 as a single touch and converts between pixels and the 640x960 layout using
 * the GUICamera singleton's scale and offsets, so GetPos and CheckTouch need that camera to have
 * run Start.
 */
using UnityEngine;

public class GameInput
{
	//タッチの押下状態を返す
	public static bool GetOn()	{
		if (Input.GetMouseButton(0)) {
			return (true);
		}
        return (false);
	}

	//タッチ開始直後のみ ~
	public static bool GetOnDown()	{
		return (Input.GetMouseButtonDown(0));
	}

	//タッチ終了直後のみ ~
	public static bool GetOnUp()	{
		return (Input.GetMouseButtonUp(0));

	}
	
	//タッチ位置を返す
	public static Vector2 GetPos()  {
		Vector2 pos;
		
        pos.x = Input.mousePosition.x;
        pos.y = Screen.height - Input.mousePosition.y;
		
		// After the y flip, the offset is removed and the result divided by the scale, which
		// inverts GameCamera.ScreenToWorldPoint.
		pos.x = (pos.x - ((GUICamera)GUICamera.Instance).m_ScreenOffsetX) / ((GUICamera)GUICamera.Instance).m_ScreenScale.x;
		pos.y = (pos.y - ((GUICamera)GUICamera.Instance).m_ScreenOffsetY) / ((GUICamera)GUICamera.Instance).m_ScreenScale.y;
		
		return pos;
	}
	
	//座標と矩形の衝突判定
	public static bool CheckTouch (Vector2 vec, Rect rect) {
		// The layout rect is scaled into pixels, so vec is compared in pixel space.
		rect.x = rect.x * ((GUICamera)GUICamera.Instance).m_ScreenScale.x + ((GUICamera)GUICamera.Instance).m_ScreenOffsetX;
		rect.y = rect.y * ((GUICamera)GUICamera.Instance).m_ScreenScale.y + ((GUICamera)GUICamera.Instance).m_ScreenOffsetY;
		rect.width = rect.width * ((GUICamera)GUICamera.Instance).m_ScreenScale.x;
		rect.height = rect.height * ((GUICamera)GUICamera.Instance).m_ScreenScale.y;
		
		return (Common2D.CheckPointToRect (vec, rect));
	}
}
