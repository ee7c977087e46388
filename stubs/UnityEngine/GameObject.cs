// Stands in for Unity's GameObject: components, tags, active state, Find (paths "A/B"), SendMessage.
// For the description reader: GameObject.Detached(name) makes a template object (not in the scene,
// no callbacks, not found by Find); a child parented under it is detached too. Host.Enter(roots)
// moves detached hierarchies into the scene, then runs Awake/OnEnable once all of them are in.
using System;
using System.Collections.Generic;
using System.Reflection;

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
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			// Unity makes components without calling a constructor with arguments
			Component c = (Component)New(type);
			c.go = this;
			EmptyLists(c);
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && inScene && activeInHierarchy) Host.Activate(mb);
			return c;
		}
		// Unity's serializer leaves no serialized array or List<T> of a script null.
		static void EmptyLists(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.FieldType.IsArray || IsList(f.FieldType)) && Serialized(f) && f.GetValue(c) == null)
						f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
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

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		// Messages reach every MonoBehaviour of an active object, enabled or not (Unity's rule).
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && Host.Message((MonoBehaviour)c, methodName, value)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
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
