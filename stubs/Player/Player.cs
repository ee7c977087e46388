// Stands in for the Unity player: `mono Player.exe <FirstScene> [descriptionFolder]`.
// Builds each scene from <Scene>.txt in the folder (if there), makes sure the object tagged GameController
// holds GameManager, runs frames at 60 per second of game time and reads commands on standard input:
// frames N | load SCENE (2 frames) | screen WxH (the device's screen size) | tap NAME (press, release: 2 frames)
// | hold NAME (press: 1 frame) | release (1 frame) | click LABEL (a GUI button: 1 frame) | show (the screen as text) | quit.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class Player
{
	static int Main(string[] args)
	{
		if (args.Length < 1) { Console.Error.WriteLine("usage: mono Player.exe <FirstScene> [descriptionFolder]"); return 2; }
		Console.OutputEncoding = Console.InputEncoding = new UTF8Encoding(false);
		if (args.Length > 1) Host.DescriptionFolder = Path.GetFullPath(args[1]);
		Host.SceneBuilder = BuildScene;
		Application.LoadLevel(args[0]);
		Host.Step();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, 2);
			string arg = w.Length > 1 ? w[1].Trim() : "";
			try { if (!Command(w[0], arg)) break; }
			catch (Exception e) { Console.WriteLine("[player] " + line + ": " + e.Message); }
		}
		// Quitting destroys the scene's objects (their OnDestroy runs), as the Unity player does.
		foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>()) if (g.transform.parent == null) UnityEngine.Object.DestroyImmediate(g);
		return 0;
	}

	static bool Command(string cmd, string arg)
	{
		switch (cmd)
		{
			case "": break;
			case "quit": return false;
			case "frames": Host.Frames(int.Parse(arg)); break;
			case "load": Application.LoadLevel(arg); Host.Frames(2); break;
			case "screen": string[] wh = arg.Split('x'); Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), true, 60); break;
			case "tap": Found(Host.Tap(arg), arg); Host.Frames(2); break;
			case "hold": Found(Host.Hold(arg), arg); Host.Frames(1); break;
			case "release": Host.Release(); Host.Frames(1); break;
			case "click":
				Host.Click(arg); Host.Frames(1);
				if (!Host.GuiTexts.Contains("[button] " + arg)) Console.WriteLine("[player] no button " + arg);
				break;
			case "show": Show(); break;
			default: Console.WriteLine("[player] unknown command " + cmd); break;
		}
		return true;
	}

	static void Found(bool found, string name) { if (!found) Console.WriteLine("[player] no active object " + name); }

	// Every active TextMesh whose renderer (if any) is on, then the last frame's GUI buttons and labels.
	static void Show()
	{
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
		{
			Renderer r = t.GetComponent<Renderer>();
			if ((r == null || r.enabled) && !string.IsNullOrEmpty(t.text)) Console.WriteLine("[show] " + t.name + ": " + t.text.Replace("\n", "\\n"));
		}
		foreach (string s in Host.GuiTexts) Console.WriteLine("[show] " + s);
	}

	// The scene's described objects, then GameManager on the GameController object (added only when missing),
	// so that its Awake runs once the whole scene is there.
	public static void BuildScene(string scene)
	{
		string folder = Host.DescriptionFolder;
		string file = folder == null ? null : Path.Combine(folder, scene + ".txt");
		if (file != null && File.Exists(file)) Description.Build(File.ReadAllText(file), false, folder);
		GameObject gc = GameObject.FindWithTag("GameController");
		if (gc == null) { gc = new GameObject("GameController"); gc.tag = "GameController"; }
		if (gc.GetComponent<GameManager>() == null) gc.AddComponent<GameManager>();
	}
}
