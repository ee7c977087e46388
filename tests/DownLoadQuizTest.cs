// DownLoadQuiz (the quiz download tool) in a scene of its own, appending to quiz_master.txt in a temporary data folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a temporary data folder holding a copy of Application.dataPath/Resources and a
/// quiz_master.txt seeded with one line. That folder is set as UNITY_DATA_PATH, and the console is
/// captured into log. Dispose puts back the console and both environment variables, then deletes
/// the folder.
/// </summary>
public class DownLoadQuizTest : GameTest, IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "quiz-data-" + Guid.NewGuid().ToString("N"));
	readonly string dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH"), map;
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	public DownLoadQuizTest()
	{
		StartServer();
		// The mapping is read after StartServer, so Dispose restores the mapping StartServer set
		// rather than any earlier one, and the server-down case does not carry over into later
		// tests.
		map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
		string resources = Path.Combine(Application.dataPath, "Resources");
		foreach (string f in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(data, "Resources", f.Substring(resources.Length + 1));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		File.WriteAllText(Path.Combine(data, "quiz_master.txt"), "前の行,雑学,○,×\n");
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", data);
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("UNITY_HOST_MAP", map);
		Directory.Delete(data, true);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void AppendsTheFetchedQuizzesOfEachBatch(bool serverUp)
	{
		// With the server down, api.quizken.jp is mapped to a loopback port that was free a moment
		// ago and that nothing listens on any more.
		if (!serverUp)
		{
			var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			l.Start(); int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port; l.Stop();
			Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "api.quizken.jp=127.0.0.1:" + port);
		}
		Load("DownLoadQuiz", 1);
		// The download runs off the frame loop, so frames are stepped against real time until the
		// log shows DownloadComplete!! or 10 s pass.
		for (DateTime end = DateTime.Now.AddSeconds(10); !log.ToString().Contains("DownloadComplete!!") && DateTime.Now < end; ) { Host.Step(); System.Threading.Thread.Sleep(1); }
		Host.Step();
		// Both cases show 2 on the left; only the count on the right depends on the server.
		Assert.Contains("[label] 2 / " + (serverUp ? 2 : 0), Host.GuiTexts);
		UnityEngine.Object.Destroy(GameObject.FindWithTag("GameController"));
		Host.Step();
		string batch = "富士山は日本一高い山である,地理,○,×\n1年は400日である,雑学,×,○\n";
		// The seed line is kept. With the server up, each of the two batches appends the same two
		// quiz lines, so they appear twice. With it down, the file is unchanged.
		Assert.Equal("前の行,雑学,○,×\n" + (serverUp ? batch + batch : ""), File.ReadAllText(Path.Combine(data, "quiz_master.txt")));
	}
}
