// Stands in for Unity's Input: the mouse as the host sets it (Host.Tap/Hold/Release), no touches or keys.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Host.mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseHeld; }
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
	}
}
