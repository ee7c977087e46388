// Part of the stand-in for the Unity engine: Debug (the log, printed to standard output) and Screen.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		static void Write(string level, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (typeof(Debug)) Console.Out.WriteLine(level + text);
		}
		public static void Log(object message) { Write("[Log] ", message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("[Warning] ", message); }
		public static void LogError(object message) { Write("[Error] ", message); }
		public static void LogException(Exception e) { Write("[Exception] ", e); }
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	// The screen is a 640x960 portrait (the game's 2:3 layout) unless SetResolution changes it.
	public static class Screen
	{
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 960;
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { Screen.width = width; Screen.height = height; }
	}
}
