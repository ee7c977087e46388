// Part of the stand-in for the Unity engine: Resources (the Resources folder and prefab descriptions) and the asset types.
// Art is not here: a texture, sprite, sound or material is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, KeyValuePair<DateTime, GameObject>> prefabs = new Dictionary<string, KeyValuePair<DateTime, GameObject>>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				GameObject prefab = LoadPrefab(path);
				if (prefab != null || type == typeof(GameObject)) return prefab;
			}
			string file = FindFile(Path.Combine(Application.dataPath, "Resources"), path, null);
			if (type == typeof(TextAsset) || (type == typeof(Object) && file != null))
				return file == null ? null : AssetFromFile(file, type);
			// A ScriptableObject or component type always gives null here. Unity instead loads a
			// ScriptableObject asset from Resources, and for a component type it returns that
			// component of the prefab.
			if (typeof(ScriptableObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
				return null;
			return Placeholder(type, path);
		}

		// Unity 4's editor-only loader: a project path such as "Assets/Editor/X.bytes" (Assets is Application.dataPath).
		public static T LoadAssetAtPath<T>(string assetPath) where T : Object
		{
			string rel = assetPath.StartsWith("Assets/") ? assetPath.Substring(7) : assetPath;
			string file = Path.Combine(Application.dataPath, rel);
			return File.Exists(file) ? AssetFromFile(file, typeof(T)) as T : null;
		}

		static Object AssetFromFile(string file, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png": case ".jpg": case ".jpeg": case ".psd": case ".tga":
					return Placeholder(type == typeof(Object) ? typeof(Texture2D) : type, name);
				case ".wav": case ".mp3": case ".ogg":
					return Placeholder(type == typeof(Object) ? typeof(AudioClip) : type, name);
			}
			return typeof(TextAsset).IsAssignableFrom(type) || type == typeof(Object) ? new TextAsset(File.ReadAllBytes(file)) { name = name } : null;
		}

		internal static Object Placeholder(Type type, string path)
		{
			if (type == typeof(Texture)) type = typeof(Texture2D);
			Object o = (Object)Activator.CreateInstance(type);
			o.name = path.Substring(path.LastIndexOf('/') + 1);
			return o;
		}

		static GameObject LoadPrefab(string path)
		{
			string file = Host.DescriptionFolder == null ? null : FindFile(Host.DescriptionFolder, path, ".txt");
			if (file == null) return null;
			KeyValuePair<DateTime, GameObject> known;
			DateTime stamp = File.GetLastWriteTimeUtc(file);
			if (prefabs.TryGetValue(file, out known) && known.Key == stamp && known.Value != null) return known.Value;
			List<GameObject> roots = Description.Build(File.ReadAllText(file), true, Host.DescriptionFolder);
			GameObject prefab = roots.Count > 0 ? roots[0] : null;
			prefabs[file] = new KeyValuePair<DateTime, GameObject>(stamp, prefab);
			return prefab;
		}

		// Finds root/path (Unity paths are case-insensitive): with ext, exactly that file; without, any extension but .meta.
		internal static string FindFile(string root, string path, string ext)
		{
			if (root == null || !Directory.Exists(root)) return null;
			string[] parts = path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			string dir = root;
			for (int i = 0; i < parts.Length - 1; i++)
			{
				dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
				if (dir == null) return null;
			}
			string last = parts[parts.Length - 1];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault(f => ext != null
				? string.Equals(Path.GetFileName(f), last + ext, StringComparison.OrdinalIgnoreCase)
				: string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta"));
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
		public byte[] bytes { get { return (byte[])data.Clone(); } }
		public string text
		{
			get
			{
				bool bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF;
				return bom ? Encoding.UTF8.GetString(data, 3, data.Length - 3) : Encoding.UTF8.GetString(data);
			}
		}
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() : this(8, 8) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Reads the size of a PNG; anything else gives the 8x8 "?" texture, as in Unity, and false.
		public bool LoadImage(byte[] data)
		{
			Func<int, int> be16 = i => (data[i] << 8) | data[i + 1];
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (be16(16) << 16) | be16(18); height = (be16(20) << 16) | be16(22);
				return true;
			}
			width = height = 8;
			return false;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		/// <summary>
		/// Only the texture is kept: the rect, pivot and pixelsPerUnit are ignored, while Unity's
		/// sprite stores them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture };
		}
	}

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; name = source.name; }
	}
}
