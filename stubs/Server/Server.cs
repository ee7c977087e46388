// Stands in for the game's server (asset bundles, app version) and the quiz API (api.quizken.jp):
// one small HTTP server on 127.0.0.1. Paths are matched on their ending, so any prefix works.
//   mono Server.exe --port N --bundles DIR --quizzes FILE --app-version V
//   --port         port on 127.0.0.1 (default 8765)
//   --bundles      folder of bundle folders: DIR/<Name>/ is served as <Name>.bytes (version 1); every file
//                  under it is an asset named by its path relative to DIR/<Name>/ without extension
//                  ('/'-separated): *.txt -> {"prefab": text}, others -> {"bytes": base64}
//   --quizzes      JSON array of quizzes: [{"question": "...", "genre_name": "...", "answers": ["○", "×"]}, ...]
//   --app-version  the latest app version answered to the app-version check (default 1.0.0, AppVersionManager.APP_VERSION:
//                  a greater one makes the client ask for an update)
// Endpoints:
//   POST .../index.php      -> [{"Version": 1, "AssetName": "<Name>.bytes"}, ...] (AssetBundleManager.VersionCheck)
//   GET  .../<Name>.bytes   -> {"<Name>": {"bytes": base64(AesCryptography.Encrypt(inner bundle JSON))}}
//   GET  .../version.php    -> the app version string (AppVersionManager.CheckAppVersion)
//   GET  .../api/get-quiz-type-only/.../count/N -> the first N quizzes of the quizzes file (DownLoadQuiz)
// Each request is logged to stdout; it runs until killed.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class Server
{
	static string bundles = ".", quizzes, appVersion = "1.0.0";

	public static void Main(string[] args)
	{
		int port = 8765;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--port": port = int.Parse(args[i + 1]); break;
				case "--bundles": bundles = args[i + 1]; break;
				case "--quizzes": quizzes = args[i + 1]; break;
				case "--app-version": appVersion = args[i + 1]; break;
				default: Console.Error.WriteLine("unknown option " + args[i]); Environment.Exit(2); break;
			}
		}
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("listening on 127.0.0.1:" + port);
		while (true)
		{
			var ctx = listener.GetContext();
			int status = 200;
			try { status = Handle(ctx); }
			catch (Exception e) { status = 500; Console.WriteLine(e); Send(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); }
			Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " -> " + status);
		}
	}

	static int Handle(HttpListenerContext ctx)
	{
		string path = ctx.Request.Url.AbsolutePath;
		if (path.EndsWith("/index.php"))
		{
			var list = new JArray(Directory.GetDirectories(bundles).OrderBy(d => d, StringComparer.Ordinal)
				.Select(d => new JObject { ["Version"] = 1, ["AssetName"] = Path.GetFileName(d) + ".bytes" }));
			return Send(ctx, 200, "application/json", Json(list));
		}
		if (path.EndsWith(".bytes"))
		{
			string name = Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(path)), dir = Path.Combine(bundles, name);
			if (name.Length == 0 || !Directory.Exists(dir)) return Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("no bundle " + name));
			byte[] encrypted = new AesCryptography().Encrypt(Json(Inner(dir)));
			var outer = new JObject { [name] = new JObject { ["bytes"] = Convert.ToBase64String(encrypted) } };
			return Send(ctx, 200, "application/octet-stream", Json(outer));
		}
		if (path.EndsWith("/version.php"))
			return Send(ctx, 200, "text/plain", Encoding.UTF8.GetBytes(appVersion));
		if (path.Contains("/api/get-quiz-type-only/"))
		{
			string[] parts = path.Split('/');
			int at = Array.IndexOf(parts, "count"), count = 10;
			if (at >= 0 && at + 1 < parts.Length) int.TryParse(parts[at + 1], out count);
			var all = quizzes == null ? new JArray() : JArray.Parse(File.ReadAllText(quizzes));
			return Send(ctx, 200, "application/json", Json(new JArray(all.Take(count))));
		}
		return Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
	}

	// The bundle's assets: every file under dir, named by its relative path without extension.
	static JObject Inner(string dir)
	{
		var assets = new JObject();
		string root = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
		{
			string rel = file.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/');
			string name = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
			assets[name] = Path.GetExtension(rel) == ".txt"
				? new JObject { ["prefab"] = File.ReadAllText(file) }
				: new JObject { ["bytes"] = Convert.ToBase64String(File.ReadAllBytes(file)) };
		}
		return assets;
	}

	static byte[] Json(JToken token) { return new UTF8Encoding(false).GetBytes(token.ToString(Formatting.None)); }

	static int Send(HttpListenerContext ctx, int status, string type, byte[] body)
	{
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = type;
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.OutputStream.Close();
		return status;
	}
}
