// Stands in for Unity's Component: a part of a GameObject, with the Unity 4 shortcut properties.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }

		public Renderer renderer { get { return go.renderer; } }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
	}
}
