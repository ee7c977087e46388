// Part of the stand-in for the Unity engine: WWW (real HTTP on a background thread), WWWForm, Caching, AssetBundle.
// UNITY_HOST_MAP ("host=addr:port,...") rewrites a URL's host before the request; only this machine is reached.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		public readonly string url;
		volatile bool done;
		volatile float prog;
		byte[] data = new byte[0];
		string err;
		HttpWebRequest request;
		AssetBundle bundle;
		bool bundleRead;

		public WWW(string url) : this(url, null, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, "application/x-www-form-urlencoded", null) { }

		WWW(string url, byte[] post, string contentType, string cacheKey)
		{
			this.url = url;
			new Thread(() => Run(post, contentType, cacheKey)) { IsBackground = true }.Start();
		}
		WWW(byte[] cached, string url) { this.url = url; data = cached; prog = 1f; done = true; }

		// Served from the cache when (url without query, version) was downloaded before.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string key = Caching.Key(url, version);
			byte[] cached = Caching.Get(key);
			return cached != null ? new WWW(cached, url) : new WWW(url, null, null, key);
		}

		public bool isDone { get { return done; } }
		public float progress { get { return prog; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				bool bom = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF;
				return bom ? Encoding.UTF8.GetString(b, 3, b.Length - 3) : Encoding.UTF8.GetString(b);
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (done && !bundleRead && err == null) { bundle = AssetBundle.FromBytes(data); bundleRead = true; }
				return bundle;
			}
		}
		public void Dispose() { HttpWebRequest r = request; if (r != null && !done) r.Abort(); }

		void Run(byte[] post, string contentType, string cacheKey)
		{
			try
			{
				Uri uri = MapHost(new Uri(url));
				// Any host that is not this machine after mapping fails here with a resolve error,
				// whereas Unity's WWW would contact it over the network.
				if (!uri.IsLoopback) throw new WebException("Could not resolve host: " + uri.Host);
				request = (HttpWebRequest)WebRequest.Create(uri);
				request.Proxy = null;
				if (post != null)
				{
					request.Method = "POST";
					request.ContentType = contentType;
					request.ContentLength = post.Length;
					using (Stream s = request.GetRequestStream()) s.Write(post, 0, post.Length);
				}
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (Stream s = response.GetResponseStream())
				{
					MemoryStream ms = new MemoryStream();
					byte[] buf = new byte[16384];
					long total = response.ContentLength;
					for (int n; (n = s.Read(buf, 0, buf.Length)) > 0;)
					{
						ms.Write(buf, 0, n);
						if (total > 0) prog = Math.Min(0.99f, (float)ms.Length / total);
					}
					data = ms.ToArray();
				}
				if (cacheKey != null) Caching.Put(cacheKey, data);
			}
			catch (WebException e)
			{
				HttpWebResponse r = e.Response as HttpWebResponse;
				err = r != null ? (int)r.StatusCode + " " + r.StatusDescription : e.Message;
			}
			catch (Exception e) { err = e.Message; }
			prog = 1f;
			done = true;
		}

		static Uri MapHost(Uri uri)
		{
			string map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP") ?? "";
			foreach (string entry in map.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = entry.Split('=');
				if (kv.Length != 2 || !string.Equals(kv[0].Trim(), uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
				string[] to = kv[1].Trim().Split(':');
				UriBuilder b = new UriBuilder(uri) { Host = to[0] };
				if (to.Length > 1) b.Port = int.Parse(to[1]);
				return b.Uri;
			}
			return uri;
		}
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")).ToArray())); }
		}
	}

	// The download cache of LoadFromCacheOrDownload, kept for the run.
	public static class Caching
	{
		/// <summary>
		/// Entries live in memory only and are lost when the process ends, whereas Unity's cache
		/// keeps downloaded bundles on disk between runs.
		/// </summary>
		static readonly Dictionary<string, byte[]> store = new Dictionary<string, byte[]>();
		public static bool ready { get { return true; } }
		public static bool IsVersionCached(string url, int version) { return Get(Key(url, version)) != null; }
		internal static string Key(string url, int version) { int q = url.IndexOf('?'); return (q < 0 ? url : url.Substring(0, q)) + "#" + version; }
		internal static byte[] Get(string key) { byte[] b; lock (store) return store.TryGetValue(key, out b) ? b : null; }
		internal static void Put(string key, byte[] b) { lock (store) store[key] = b; }
	}

	// A bundle's bytes are UTF-8 JSON {"name": {"prefab": "<description>"} | {"bytes": "<base64>"}}; trailing '\0's are padding.
	public class AssetBundle : Object
	{
		Dictionary<string, JObject> entries;
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			return new AssetBundleCreateRequest(FromBytes(binary));
		}

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return FromBytes(binary); }

		internal static AssetBundle FromBytes(byte[] data)
		{
			int n = data.Length;
			while (n > 0 && data[n - 1] == 0) n--;
			try
			{
				JObject o = JObject.Parse(Encoding.UTF8.GetString(data, 0, n));
				return new AssetBundle { entries = o.Properties().ToDictionary(p => p.Name, p => (JObject)p.Value) };
			}
			catch (Exception)
			{
				Debug.LogError("Can't load the asset bundle: its data is not an asset bundle.");
				return null;
			}
		}

		public Object Load(string name)
		{
			if (entries == null) return null;
			string key = entries.ContainsKey(name) ? name : entries.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			if (key == null) return null;
			Object asset;
			if (!loaded.TryGetValue(key, out asset))
			{
				JObject e = entries[key];
				if (e["prefab"] != null)
				{
					List<GameObject> roots = Description.Build((string)e["prefab"], true, Host.DescriptionFolder);
					asset = roots.Count > 0 ? roots[0] : null;
				}
				else
					asset = new TextAsset(Convert.FromBase64String((string)e["bytes"] ?? "")) { name = key.Substring(key.LastIndexOf('/') + 1) };
				loaded[key] = asset;
			}
			return asset;
		}

		// The game only unloads with false: the loaded assets stay.
		public void Unload(bool unloadAllLoadedObjects)
		{
			// The argument is ignored. With true, Unity would also destroy the objects loaded from
			// the bundle; here they stay alive, and only this bundle's lookup is dropped.
			loaded.Clear();
			entries = null;
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; private set; }
		/// <summary>
		/// The request is already complete when it is returned, whereas Unity's CreateFromMemory
		/// finishes over later frames.
		/// </summary>
		internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; isDone = true; progress = 1f; }
	}
}
