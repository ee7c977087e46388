// Stands in for Unity's GameObject: components, tags, active state, Find (paths "A/B"), SendMessage.
// For the description reader: GameObject.Detached(name) makes a template object (not in the scene,
// no callbacks, not found by Find); a child parented under it is detached too. Host.Enter(roots)
// moves detached hierarchies into the scene, then runs Awake/OnEnable once all of them are in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene, dontDestroy;
		bool activeFlag = true;
		readonly Transform tr;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			Host.Enter(this);
			foreach (Type t in components) AddComponent(t);
		}
		GameObject(string name, bool detached)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
		}
		internal static GameObject Detached(string name) { return new GameObject(name, true); }

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } internal set { activeFlag = value; } }
		public bool activeInHierarchy { get { return activeFlag && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			List<GameObject> before = inScene ? ActiveTree() : null;
			activeFlag = value;
			if (inScene) Host.ActiveChanged(before, ActiveTree());
		}

		// This object and its descendants that are active in the hierarchy, parents first.
		internal List<GameObject> ActiveTree() { var l = new List<GameObject>(); if (activeInHierarchy) Collect(l, true); return l; }
		internal void Collect(List<GameObject> l, bool activeOnly)
		{
			if (activeOnly && !activeFlag) return;
			l.Add(this);
			foreach (Transform c in tr.children) c.gameObject.Collect(l, activeOnly);
		}

		public Component AddComponent(Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent: cannot add '" + type + "' to " + name);
				return null;
			}
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			// Unity makes components without calling a constructor with arguments
			Component c = (Component)(type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type));
			c.go = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && inScene && activeInHierarchy) Host.Activate(mb);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Host.FindType(className, false);
			if (t == null || !typeof(Component).IsAssignableFrom(t))
			{
				Debug.LogError("Can't add component because class '" + className + "' doesn't exist!");
				return null;
			}
			return AddComponent(t);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { foreach (Component c in components) if (c is T) return (T)(object)c; return default(T); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }
		public T GetComponentInChildren<T>() { T[] a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : default(T); }
		public Component GetComponentInChildren(Type type) { Component[] a = GetComponentsInChildren(type, false); return a.Length > 0 ? a[0] : null; }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var l = new List<GameObject>();
			if (includeInactive) Collect(l, false); else if (activeInHierarchy) Collect(l, true);
			var r = new List<Component>();
			foreach (GameObject g in l) r.AddRange(g.GetComponents(type));
			return r.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parentT) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// Messages reach every MonoBehaviour of an active object, enabled or not (Unity's rule).
		internal bool Deliver(string method, object value)
		{
			bool any = false;
			if (!activeInHierarchy) return false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Host.Message((MonoBehaviour)c, method, value)) any = true;
			return any;
		}
		static void NoReceiver(bool any, string method, SendMessageOptions o)
		{
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			NoReceiver(Deliver(methodName, value), methodName, options);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (GameObject g in ActiveTree()) any |= g.Deliver(methodName, parameter);
			NoReceiver(any, methodName, options);
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = tr; t != null; t = t.parentT) any |= t.gameObject.Deliver(methodName, value);
			NoReceiver(any, methodName, options);
		}

		// Only active objects in the scene; "A/B" matches a B whose parent is A, "/A/B" from a root.
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] segs = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (GameObject g in Host.objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				Transform t = g.tr;
				int i = segs.Length - 1;
				for (; i >= 0 && t != null && t.name == segs[i]; i--) t = t.parentT;
				if (i < 0 && (!rooted || t == null)) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { GameObject[] a = FindGameObjectsWithTag(tag); return a.Length > 0 ? a[0] : null; }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.FindAll(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
