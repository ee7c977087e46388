// Shared set-up of the tests: each test starts on a fresh engine (UnityEngine.Host) and an empty save
// folder, and loads scenes through the player's own path (Player.BuildScene) from tests/scenes/.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	public static readonly string Saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Process.GetCurrentProcess().Id);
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

	// The server stand-in (stubs/Server) on a free loopback port, started once for the run, serving
	// tests/bundles and tests/data/quizzes.json; the code's host names are mapped to it.
	static Process server;
	protected static int ServerPort;

	protected static void StartServer()
	{
		if (server != null) return;
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start(); ServerPort = ((System.Net.IPEndPoint)l.LocalEndpoint).Port; l.Stop();
		string root = Path.GetDirectoryName(Scenes.TrimEnd('/'));
		string exe = Path.Combine(Path.GetDirectoryName(root), "stubs", "Server", "bin", "Debug", "Server.exe");
		var info = new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --bundles \"{2}\" --quizzes \"{3}\"",
			exe, ServerPort, Path.Combine(root, "bundles"), Path.Combine(root, "data", "quizzes.json")))
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
		server = Process.Start(info);
		EventHandler stop = (s, e) => { try { server.Kill(); } catch { } };
		AppDomain.CurrentDomain.ProcessExit += stop; AppDomain.CurrentDomain.DomainUnload += stop;
		server.StandardOutput.ReadLine();  // "listening on ..."
		foreach (var r in new[] { server.StandardOutput, server.StandardError })
			new System.Threading.Thread(() => { while (r.ReadLine() != null) { } }) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "downloads.example=127.0.0.1:" + ServerPort + ",api.quizken.jp=127.0.0.1:" + ServerPort);
	}

	class Runner : MonoBehaviour { }

	// Runs a coroutine on the engine until it ends (at most the given frames).
	protected static void Run(IEnumerator routine, int frames = 600)
	{
		bool done = false;
		var runner = new GameObject("test_runner").AddComponent<Runner>();
		runner.StartCoroutine(Then(routine, () => done = true));
		for (int i = 0; i < frames && !done; i++) Host.Step();
		Assert.True(done, "coroutine did not end");
		UnityEngine.Object.Destroy(runner.gameObject);
	}

	static IEnumerator Then(IEnumerator routine, Action end) { yield return routine; end(); }

	// The scene and character asset bundles of tests/bundles, downloaded once through AssetBundleManager
	// as the Download scene does, so the scene scripts find their layouts.
	static bool bundles;
	protected static void EnsureBundles()
	{
		if (bundles) return;
		StartServer();
		Run(AssetBundleManager.VersionCheck());
		foreach (var url in new System.Collections.Generic.List<string>(AssetBundleManager.dictReqAssetBundleInfo.Keys))
			Run(AssetBundleManager.Download(url, AssetBundleManager.dictReqAssetBundleInfo[url]));
		bundles = true;
		Host.Reset();
	}

	// What the engine prints while the action runs (sounds, the log).
	protected static string Heard(Action a)
	{
		TextWriter old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	protected static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<TextMesh>().text;
	}
}
