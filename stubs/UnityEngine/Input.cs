// Stands in for Unity's Input: the mouse as the host sets it (Host.Tap/Hold/Release), no touches or keys.
namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Home = 278, Menu = 319, Mouse0 = 323 }

	public static class Input
	{
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Host.mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseHeld; }
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static int touchCount { get { return 0; } }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
	}
}
