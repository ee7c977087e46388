// Stands in for Unity's Application: scene loading (done by Host.Step), Quit, OpenURL, paths from settings.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get { return Host.loadedLevelName; } }

		// The load happens at the start of the next frame; scene names are case-insensitive.
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Host.pendingLevel = levelName;
			var op = new AsyncOperation { level = true, progress = 0.9f };
			Host.levelOps.Add(op);
			return op;
		}

		public static void Quit() { Host.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }

		// UNITY_PERSISTENT_DATA_PATH, else <temp>/unity-persistent (created on demand).
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "unity-persistent");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		// UNITY_DATA_PATH, else the project's src/ (the folder holding src/Resources above the working
		// directory or above this assembly).
		public static string dataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				if (!string.IsNullOrEmpty(p)) return p;
				foreach (string start in new[] { Directory.GetCurrentDirectory(), Path.GetDirectoryName(typeof(Application).Assembly.Location) })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return Path.Combine(d.FullName, "src");
				return Path.Combine(Directory.GetCurrentDirectory(), "src");
			}
		}
	}
}
