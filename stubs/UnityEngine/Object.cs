// Stands in for Unity's UnityEngine.Object: ids, names, Unity's null semantics
// (a destroyed object == null), Instantiate (a copy of a hierarchy as Unity's serializer makes it), Destroy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int id = --lastId;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			bool da = Dead(a), db = Dead(b);
			return da && db;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		// Unity serializes a script's field when it is public or [SerializeField], not static, readonly or [NonSerialized],
		// of a primitive, string, enum, Unity object or value type, a [Serializable] class or struct of the game's, or an
		// array or List<T> of one of those.
		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) return false;
			Type t = f.FieldType;
			if (t.IsArray) t = t.GetElementType();
			else if (IsList(t)) t = t.GetGenericArguments()[0];
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.Assembly == typeof(Object).Assembly
				? t.IsValueType : t.IsSerializable && !t.IsAbstract && !t.IsArray && !t.IsGenericType && t.Assembly != typeof(string).Assembly);
		}
		internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		// As Unity makes an instance: with its parameterless constructor (field initializers run), if it has one.
		internal static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

		// Copies the hierarchy detached, then puts it into the scene (Awake, OnEnable). A copied component is a new instance
		// with the engine's state and a script's serialized fields of the original; references into the hierarchy are remapped.
		static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			Component comp = original as Component;
			if (src == null && comp == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.id = --lastId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			if (src == null) src = comp.gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = pos ?? src.transform.position;
			root.transform.localRotation = rot ?? src.transform.rotation;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform))
					for (Type t = p.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!(p.Key is MonoBehaviour) || Serialized(f)) f.SetValue(p.Value, Copy(f.GetValue(p.Key), map));
			Host.Enter(root);
			return comp == null ? root : map[comp];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = GameObject.Detached(src.name);
			g.tag = src.tag; g.activeSelf = src.activeSelf;
			Transform t = g.transform, st = src.transform;
			map[src] = g; map[st] = t;
			if (parent != null) t.SetParent(parent, false);
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component k = (Component)New(c.GetType());
				k.id = --lastId;
				k.go = g;
				if (k is MonoBehaviour) ((Behaviour)k).enabled = ((Behaviour)c).enabled;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in st.children.ToArray()) CopyTree(child.gameObject, t, map);
			return g;
		}

		// A copied value: references into the hierarchy point to the copies; arrays, lists and the game's [Serializable]
		// objects are copied (their serialized fields).
		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) { Object r; return map.TryGetValue((Object)v, out r) ? r : v; }
			Array a = v as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map), i);
				return b;
			}
			if (IsList(v.GetType()))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) n.Add(Copy(e, map));
				return n;
			}
			object k = New(v.GetType());
			for (Type t = v.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(k, Copy(f.GetValue(v), map));
			return k;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (obj is Transform) { Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead."); return; }
			Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) { if (obj != null) Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject;
			if (g == null && target is Component) g = ((Component)target).gameObject;
			if (g != null) g.transform.root.gameObject.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

		// Only objects in the scene whose GameObject is active, as Unity does.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in Host.objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
