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
		public bool CompareTag(string t) { return go.tag == t; }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public Renderer renderer { get { return go.renderer; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
	}
}
