// Stands in for Unity's player loop; the host (player or test) drives it: scenes, frames, input, GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> SceneBuilder;   // builds a scene's objects once the old ones are gone
		public static string DescriptionFolder;      // <Scene>.txt and prefab descriptions <path>.txt
		public static bool QuitRequested;
		public static GameObject Pointed;            // the object under the pointer, or null
		public static readonly List<string> GuiTexts = new List<string>();  // "[button] X", "[label] X" of the last OnGUI

		internal const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal class Invocation { public MonoBehaviour owner; public string method; public float due; }
		internal static string pendingLevel, loadedLevelName = "";
		internal static readonly List<AsyncOperation> levelOps = new List<AsyncOperation>();
		internal static bool mouseDown, mouseUp, mouseHeld, inGUI;
		internal static Vector3 mousePosition;
		static bool pressQueued, releaseQueued;
		static string pendingClick, guiClick;
		static int defer;
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();

		// One frame: pending scene load, Start, Update, Invoke, coroutines, LateUpdate, OnGUI, destroys.
		public static void Step()
		{
			if (pendingLevel != null) LoadLevelNow();
			if (Time.frameCount > 0) Time.time += Time.deltaTime;
			Time.frameCount++;
			mouseDown = mouseUp = false;
			if (pressQueued) { pressQueued = false; mouseDown = mouseHeld = true; }
			else if (releaseQueued) { releaseQueued = false; mouseUp = true; mouseHeld = false; }
			guiClick = pendingClick; pendingClick = null;

			GameObject[] gos = objects.ToArray();
			Each(gos, "Start");
			Each(gos, "Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.owner == null) continue;
				if (!Call(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			Coroutine.Run();
			Each(gos, "LateUpdate");
			GuiTexts.Clear();
			inGUI = true;
			Each(gos, "OnGUI");
			inGUI = false; guiClick = null;
			foreach (var d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
		}

		public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Step(); }

		// Points at the active object of that name (a path works too); false when there is none.
		static bool Point(string name)
		{
			Pointed = GameObject.Find(name);
			Camera cam = Camera.main;
			mousePosition = Pointed != null && cam != null ? cam.WorldToScreenPoint(Pointed.transform.position)
				: new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			return Pointed != null;
		}
		// Press in the next frame, release in the one after.
		public static bool Tap(string name) { bool f = Point(name); pressQueued = releaseQueued = true; return f; }
		// Press in the next frame and keep the button down until Release or the next Tap.
		public static bool Hold(string name) { bool f = Point(name); pressQueued = true; releaseQueued = false; return f; }
		public static void Release() { releaseQueued = true; }
		// GUI.Button with this label returns true during the next frame's OnGUI.
		public static void Click(string label) { pendingClick = label; }
		internal static bool Clicked(string label) { GuiTexts.Add("[button] " + label); return inGUI && guiClick == label; }

		// For tests: forget every object (no callbacks), pending loads, input, time, invokes and coroutines.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) MarkDestroyed(g);
			objects.Clear(); destroys.Clear(); invokes.Clear(); Coroutine.all.Clear(); levelOps.Clear(); pendingAwake.Clear();
			pendingLevel = null; loadedLevelName = ""; QuitRequested = false; Pointed = null; defer = 0;
			mouseDown = mouseUp = mouseHeld = pressQueued = releaseQueued = inGUI = false;
			mousePosition = Vector3.zero; pendingClick = guiClick = null; GuiTexts.Clear();
			Time.time = 0f; Time.frameCount = 0;
		}

		static void Each(GameObject[] gos, string callback)
		{
			foreach (GameObject g in gos)
			{
				if (g.destroyed || !g.inScene || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed || !b.enabled || !b.awoken || !g.activeInHierarchy) continue;
					if (callback == "Start") { if (b.started) continue; b.started = true; }
					else if (!b.started) continue;
					Call(b, callback);
				}
			}
		}

		// --- callbacks and messages, found by reflection at any access level ---
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo Method(Type type, string name, bool oneArg, Type argType = null)
		{
			string key = type.FullName + ":" + name + ":" + oneArg + ":" + argType;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo none = null, one = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) none = m;
					else if (ps.Length == 1 && oneArg && (argType == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType)) && one == null) one = m;
				}
				found = one ?? none;
			}
			return methods[key] = found;
		}

		// A callback or Invoke: only a method without parameters; false when the behaviour has none.
		static bool Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Method(b.GetType(), name, false);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, null);
				if (r is System.Collections.IEnumerator && name == "Start") b.StartCoroutine((System.Collections.IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		// SendMessage: a method taking the value (or none); true when the behaviour has one.
		internal static bool Message(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name, true, value == null ? null : value.GetType());
			if (m == null) return false;
			try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		// --- lifecycle ---
		// Awake once, then OnEnable if enabled; while a scene or an instance is being put in, after all of it is there.
		internal static void Activate(MonoBehaviour b)
		{
			if (defer > 0) { pendingAwake.Add(b); return; }
			GameObject g = b.gameObject;
			if (b.destroyed || !g.inScene || !g.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.onEnabled && !b.destroyed && g.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable"); }
		}
		internal static void Deactivate(MonoBehaviour b)
		{
			if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
		}

		internal static void Defer(Action a)
		{
			defer++;
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
			finally
			{
				if (--defer == 0)
					while (pendingAwake.Count > 0)
					{
						MonoBehaviour[] l = pendingAwake.ToArray();
						pendingAwake.Clear();
						foreach (MonoBehaviour b in l) Activate(b);
					}
			}
		}

		// Puts detached hierarchies into the scene; Awake/OnEnable run once all of them are in.
		internal static void Enter(params GameObject[] roots)
		{
			Defer(() =>
			{
				var l = new List<GameObject>();
				foreach (GameObject r in roots) r.Collect(l, false);
				foreach (GameObject g in l) if (!g.inScene) { g.inScene = true; objects.Add(g); }
				foreach (GameObject g in l)
					if (g.activeInHierarchy)
						foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) Activate((MonoBehaviour)c);
			});
		}
		// For the description reader: objects are built detached (GameObject.Detached), so fields are set before
		// Awake; a scene's roots then enter the scene, a prefab's stay a template.
		internal static void FinishBuild(List<GameObject> roots, List<GameObject> inactive, bool asPrefab)
		{
			foreach (GameObject g in inactive) g.activeSelf = false;
			if (!asPrefab) Enter(roots.ToArray());
		}
		internal static void Leave(GameObject root)
		{
			var l = new List<GameObject>();
			root.Collect(l, false);
			foreach (GameObject g in l) { g.inScene = false; objects.Remove(g); }
		}

		// Objects that became active get Awake/OnEnable; those that became inactive OnDisable and lose their coroutines.
		internal static void ActiveChanged(List<GameObject> before, List<GameObject> after)
		{
			foreach (GameObject g in before)
				if (!after.Contains(g))
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b == null) continue;
						Deactivate(b);
						Coroutine.Stop(k => k.owner == b);
					}
			foreach (GameObject g in after)
				if (!before.Contains(g))
					foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) Activate((MonoBehaviour)c);
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (go != null)
			{
				var l = new List<GameObject>();
				go.Collect(l, false);
				foreach (GameObject g in l)
					foreach (Component c in g.components) if (c is MonoBehaviour) Deactivate((MonoBehaviour)c);
				foreach (GameObject g in l)
					foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (comp != null)
			{
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null) { Deactivate(b); if (b.awoken) Call(b, "OnDestroy"); }
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else o.destroyed = true;
		}
		static void MarkDestroyed(GameObject go)
		{
			var l = new List<GameObject>();
			go.Collect(l, false);
			foreach (GameObject g in l)
			{
				objects.Remove(g);
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
		}

		// --- scenes ---
		static void LoadLevelNow()
		{
			string asked = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.dontDestroy) DestroyNow(g);
			loadedLevelName = SceneName(asked);
			Console.WriteLine("[scene] " + loadedLevelName);
			Defer(() => { if (SceneBuilder != null) SceneBuilder(loadedLevelName); });
			foreach (AsyncOperation op in levelOps) { op.isDone = true; op.progress = 1f; }
			levelOps.Clear();
		}

		// The scene's own spelling: its description file's, else a scene script's, else as asked.
		static string SceneName(string asked)
		{
			if (DescriptionFolder != null && Directory.Exists(DescriptionFolder))
				foreach (string f in Directory.GetFiles(DescriptionFolder, "*.txt"))
					if (string.Equals(Path.GetFileNameWithoutExtension(f), asked, StringComparison.OrdinalIgnoreCase))
						return Path.GetFileNameWithoutExtension(f);
			Type t = FindType(asked, true);
			return t != null && typeof(MonoBehaviour).IsAssignableFrom(t) ? t.Name : asked;
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		// A type by its name (or full name) among all loaded assemblies, e.g. Assembly-CSharp.
		internal static Type FindType(string name, bool ignoreCase)
		{
			string key = ignoreCase + ":" + name;
			Type found;
			if (types.TryGetValue(key, out found)) return found;
			StringComparison cmp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic) continue;
				Type[] ts;
				try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
				foreach (Type t in ts)
					if (t != null && (string.Equals(t.Name, name, cmp) || string.Equals(t.FullName, name, cmp))
						&& (found == null || typeof(Component).IsAssignableFrom(t))) found = t;
			}
			if (found != null) types[key] = found;
			return found;
		}
	}
}
