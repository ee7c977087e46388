// The Download scene against the server stand-in: a first and a later launch, a missing server, an app update.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests change static state of AssetBundleManager and Caching. The constructor snapshots the
/// requested bundles, the bundle references and the cache store. Dispose clears all of it and adds
/// the snapshots back, so later tests still find what EnsureBundles loaded.
/// </summary>
public class DownloadTest : GameTest, IDisposable
{
	const BindingFlags S = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
	/// <summary>
	/// Two private static dictionaries, reached by reflection and read as IDictionary, so they can
	/// be copied, cleared and refilled without naming their element types.
	/// </summary>
	static IDictionary Refs { get { return (IDictionary)typeof(AssetBundleManager).GetField("dictAssetBundleRefs", S).GetValue(null); } }
	static IDictionary Cache { get { return (IDictionary)typeof(Caching).GetField("store", S).GetValue(null); } }
	readonly Hashtable req, refs, cache;
	readonly string map;
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();
	Process server;

	public DownloadTest()
	{
		EnsureBundles();
		// The copies are taken after EnsureBundles, so they hold the state the other tests rely
		// on.
		req = new Hashtable(AssetBundleManager.dictReqAssetBundleInfo); refs = new Hashtable(Refs); cache = new Hashtable(Cache);
		map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
		Console.SetOut(log);
	}

	// The statics of a new process (the asset bundle cache too unless cached).
	static void Launch(bool cached)
	{
		AssetBundleManager.dictReqAssetBundleInfo.Clear(); Refs.Clear();
		if (!cached) Cache.Clear();
		AssetBundleManager.downloadFileCount = 0;
		AssetBundleManager.verCheckStatus = AssetBundleManager.DownloadStatus.Start;
		typeof(AssetBundleManager).GetField("www", S).SetValue(null, null);
	}

	// Back to the bundles EnsureBundles loaded, for the other tests.
	public void Dispose()
	{
		Console.SetOut(console);
		// Only the app-update test starts a server of its own. The empty catch lets Dispose go on
		// if killing that process throws.
		if (server != null) { try { server.Kill(); } catch { } }
		Environment.SetEnvironmentVariable("UNITY_HOST_MAP", map);
		// Launch(false) empties all three dictionaries first, so the Add calls below cannot meet a
		// duplicate key.
		Launch(false);
		foreach (DictionaryEntry e in req) AssetBundleManager.dictReqAssetBundleInfo.Add((string)e.Key, (int)e.Value);
		foreach (DictionaryEntry e in refs) Refs.Add(e.Key, e.Value);
		foreach (DictionaryEntry e in cache) Cache.Add(e.Key, e.Value);
	}

	// Frames until done, for at most 10 s of real time (the requests run on threads).
	static bool Until(Func<bool> done)
	{
		// done() is checked once more after the loop, so a condition met on the last step still
		// counts.
		for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; ) { Host.Step(); System.Threading.Thread.Sleep(1); }
		return done();
	}

	class Runner : MonoBehaviour { }
	/// <summary>
	/// Runs a coroutine on a throwaway GameObject. Then raises the flag once the routine has
	/// finished, and Until steps frames for up to 10 s of real time; the assert fails if the
	/// routine has not ended by then.
	/// </summary>
	static void Finish(IEnumerator routine)
	{
		bool done = false;
		new GameObject("runner").AddComponent<Runner>().StartCoroutine(Then(routine, () => done = true));
		Assert.True(Until(() => done));
	}
	static IEnumerator Then(IEnumerator routine, Action end) { yield return routine; end(); }

	/// <summary>
	/// The system picks a free port for the listener, which is stopped at once, so afterwards
	/// nothing listens there.
	/// </summary>
	static int ClosedPort()
	{
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start(); int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port; l.Stop();
		return port;
	}

	/// <summary>
	/// This replaces the whole mapping, so in that test only downloads.example is sent to the given
	/// port.
	/// </summary>
	static void MapTo(int port) { Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "downloads.example=127.0.0.1:" + port); }

	[Theory, InlineData(false), InlineData(true)]
	public void DownloadsTheBundlesAndGoesToTitle(bool cached)
	{
		Launch(cached);
		Load("Download", 1);
		string progress = null, message = null; float bar = 0;
		// Samples the progress text, message and bar scale on each frame while still in Download,
		// so the values asserted below are the last ones shown before the scene changed.
		Assert.True(Until(() =>
		{
			if (Application.loadedLevelName != "Download") return true;
			progress = Text("download_progress"); message = Text("download_message");
			bar = GameObject.Find("bar").transform.localScale.x;
			return false;
		}));
		Assert.True(Until(() => Application.loadedLevelName == "Title"));
		Assert.Equal("100%", progress);
		Assert.Equal("ダウンロード完了", message);
		Assert.Equal(1f, bar);
		// The request list holds at least the scene and character bundles loaded below.
		Assert.True(AssetBundleManager.GetRequestFileCount() >= 2);
		Assert.Equal(cached ? 0 : AssetBundleManager.GetRequestFileCount(), AssetBundleManager.downloadFileCount);
		Assert.IsType<GameObject>(AssetBundleManager.Load(AssetBundleManager.SCENE_ASSET_BUNDLE, "SCENE_TITLE"));
		Assert.IsType<GameObject>(AssetBundleManager.Load(AssetBundleManager.CHARACTER_ASSET_BUNDLE, "1/BUSTUP"));
	}

	[Fact]
	public void MissingServerShowsTheErrorDialogThatQuits()
	{
		Launch(false);
		MapTo(ClosedPort());
		Load("Download", 1);
		// Sixty more frames after the dialog appears show that the scene stays on Download, and
		// that no bundle was requested.
		Assert.True(Until(() => GameObject.Find("DIALOG") != null));
		Host.Frames(60);
		Assert.Equal("Download", Application.loadedLevelName);
		// Line breaks are removed so the comparison does not depend on where the dialog text
		// wraps.
		Assert.Equal("バージョンの確認に失敗しました。アプリを終了します。", Text("DIALOG/dialog_text").Replace("\n", ""));
		Assert.Equal(0, AssetBundleManager.GetRequestFileCount());
		Tap("dialog_yes_off");
		Assert.True(Host.QuitRequested);
	}

	[Theory]
	[InlineData(true, "チェック中に通信に失敗しました。アプリを終了します。")]
	[InlineData(false, "ダウンロードに失敗しました。アプリを終了します。")]
	public void FailedBundleRequestsEndInTheErrorCallback(bool versionCheck, string expected)
	{
		Launch(false);
		string got = null;
		AssetBundleManager.SetErrorCallback(m => got = m);
		if (versionCheck)
		{
			MapTo(ClosedPort());
			Finish(AssetBundleManager.VersionCheck());
			Assert.Equal(AssetBundleManager.DownloadStatus.Error, AssetBundleManager.verCheckStatus);
		}
		else Finish(AssetBundleManager.Download(AssetBundleManager.assetUrl + "Missing.bytes", 1));
		Assert.Equal(expected, got);
		Assert.Null(AssetBundleManager.Load("Missing", "x"));
	}

	[Fact]
	public void NewerAppVersionAsksForTheUpdateInsteadOfDownloading()
	{
		Launch(false);
		int port = ClosedPort();
		string tests = Path.GetDirectoryName(Scenes.TrimEnd('/'));
		// Starts a separate server on a free port that reports app version 1.0.1. Its paths are
		// derived from Scenes in the same way as in GameTest.StartServer.
		server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --bundles \"{2}\" --app-version 1.0.1",
			Path.Combine(Path.GetDirectoryName(tests), "stubs", "Server", "bin", "Debug", "Server.exe"), port, Path.Combine(tests, "bundles")))
			{ UseShellExecute = false, RedirectStandardOutput = true });
		// Waits for the server's first output line before mapping the host, so the scene does not
		// try to connect before the server listens.
		server.StandardOutput.ReadLine();
		MapTo(port);
		Load("Download", 1);
		Assert.True(Until(() => GameObject.Find("DIALOG") != null));
		Host.Frames(60);
		Assert.Equal("最新のバージョンがあります。\nGoogle Play　で\nアップデートを行ってください。", Text("DIALOG/dialog_text"));
		Assert.Equal("更新する", Text("DIALOG/BUTTON_YES/dialog_yes_text"));
		Assert.Equal(0, AssetBundleManager.GetRequestFileCount());
		// Answering yes opens the store URL, which is seen through the console log, and does not
		// quit.
		Tap("dialog_yes_off");
		Assert.False(Host.QuitRequested);
		Assert.Contains("[OpenURL] " + AppVersionManager.STORE_URL, log.ToString());
	}
}
