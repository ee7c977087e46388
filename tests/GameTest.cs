// Shared set-up of the tests: each test starts on a fresh engine (UnityEngine.Host) and an empty save
// folder, and loads scenes through the player's own path (Player.BuildScene) from tests/scenes/.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	public static readonly string Saves = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
	public static readonly string Scenes = FindScenes();

	static GameTest()
	{
		// read once by AppDefine, so set before any game type is touched
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Saves);
	}

	static string FindScenes()
	{
		for (string d = AppDomain.CurrentDomain.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
			if (Directory.Exists(Path.Combine(d, "tests", "scenes"))) return Path.Combine(d, "tests", "scenes");
		throw new DirectoryNotFoundException("tests/scenes");
	}

	protected GameTest()
	{
		Host.Reset();
		if (Directory.Exists(Saves)) Directory.Delete(Saves, true);
		Directory.CreateDirectory(Saves);
		Host.DescriptionFolder = Scenes;
		Host.SceneBuilder = Player.BuildScene;
	}

	// Loads a scene as the player does and runs the given frames.
	protected static void Load(string scene, int frames = 2)
	{
		Application.LoadLevel(scene);
		Host.Frames(frames);
	}

	// Taps an object that must be there (press, release).
	protected static void Tap(string name, int frames = 2)
	{
		Assert.True(Host.Tap(name), "no active object " + name);
		Host.Frames(frames);
	}

	protected static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<TextMesh>().text;
	}
}
