/*
 * Letterboxes the attached camera to a 2:3 aspect and records how a 640x960 layout maps onto the
 * visible area. Awake destroys any duplicate of the singleton, stores the Camera in a static field
 * and narrows its viewport. Start then derives the scale and offsets from that viewport, so the
 * conversion methods are only valid after Start.
 */
using UnityEngine;

public class GameCamera <T>: SingletonMonoBehaviour <T>  where T:MonoBehaviour
{
	protected static Camera m_camera;
	public int m_ScreenOffsetX;
	public int m_ScreenOffsetY;
	public Vector2 m_ScreenScale;
	public Vector2 m_DeviceScreenScale;
	
	void Awake()
	{
		if (this != Instance) {
			Destroy(this);
			return;
		}
		m_camera = GetComponent<Camera>();

		// Example: on a 1080x1920 screen nowAspect is 0.5625 against a target of 0.667, so nowSize
		// is 0.84375; the viewport becomes y 0.078, height 0.84375.
		Rect rect = calcAspect(2, 3);
		m_DeviceScreenScale.x = Screen.width * rect.width;
		m_DeviceScreenScale.y = Screen.height * rect.height;
		
		//実機画面サイズに合わないときは描画エリアを調整(レターボックス） 
		m_camera.rect = rect;
	}

	void Start()
	{		
		m_ScreenScale = new Vector2((Screen.width * m_camera.rect.width) / 640.0f, (Screen.height * m_camera.rect.height) / 960.0f);
		
		// The offsets centre the scaled layout on the full screen, so each one equals the width of
		// one letterbox bar in pixels.
		m_ScreenOffsetX = (int)((Screen.width - m_ScreenScale.x * 640.0f) / 2.0f);
		m_ScreenOffsetY = (int)((Screen.height - m_ScreenScale.y * 960.0f) / 2.0f);
	}

	public Rect calcAspect(float width, float height)
	{
		float inputWidth = width;
		float inputHeight = height;
		float targetAspect = inputWidth / inputHeight;
		float nowAspect = (float)(Screen.width) / (float)(Screen.height);
		float nowSize = nowAspect / targetAspect;

		Rect res = new Rect(0f, 0f, 1f, 1f);
		// A nowSize below 1 means the screen is narrower than 2:3, so the bars go top and bottom;
		// otherwise they go left and right.
		if (1f > nowSize) 
		{
			// 何あかが寝てる
			res.x = 0;
			res.y = (1f - nowSize) / 2f;
			res.width = 1;
			res.height = nowSize;
		}
		else
		{
			// なにかが立っている
			float sizeRev = 1f / nowSize;
			res.x = (1f - sizeRev) / 2f;
			res.y = 0;
			res.width = sizeRev;
			res.height = 1;
		}
		return res;
	}
	
	public static Camera GetCamera()
	{
		return m_camera;
	}

	public Vector3 ScreenToWorldPoint(Vector3 screenPos) {
		screenPos.x = screenPos.x * m_ScreenScale.x + m_ScreenOffsetX;
		screenPos.y = screenPos.y * m_ScreenScale.y + m_ScreenOffsetY;
		// Flipped because layout y grows downward while Unity screen y grows upward.
		screenPos.y = Screen.height - screenPos.y;
		return m_camera.ScreenToWorldPoint(screenPos);
	}

	public Vector2 GetMarginScale()
	{
		Vector2 a = new Vector2();
		// Returns the total bar size on each axis with both sides together, and zero on the axis
		// without bars.
		a.x = Screen.width - m_DeviceScreenScale.x;
		a.y = Screen.height - m_DeviceScreenScale.y;
		return a;
	}
}
