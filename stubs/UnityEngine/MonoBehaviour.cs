// Stands in for Unity's Behaviour and MonoBehaviour: enabled, coroutines, Invoke, print.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool en = true;
		public bool enabled
		{
			get { return en; }
			set
			{
				if (en == value) return;
				en = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && !destroyed && go.inScene && go.activeInHierarchy)
				{
					if (value) Host.Activate(mb); else Host.Deactivate(mb);
				}
			}
		}
		public bool isActiveAndEnabled { get { return en && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		public static void print(object message) { Debug.Log(message); }

		// Runs to its first yield now; a coroutine cannot start on an inactive object (Unity logs an error).
		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.Method(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e;
			try { e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException x) { Debug.LogException(x.InnerException); return null; }
			return Begin(e, methodName);
		}
		Coroutine Begin(IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!go.inScene || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine, method);
		}
		public void StopCoroutine(string methodName) { Coroutine.Stop(c => c.owner == this && c.method == methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(c => c.owner == this && c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutine.Stop(c => c == routine); }
		public void StopAllCoroutines() { Coroutine.Stop(c => c.owner == this); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking() { return Host.invokes.Exists(i => i.owner == this); }
		public bool IsInvoking(string methodName) { return Host.invokes.Exists(i => i.owner == this && i.method == methodName); }
	}
}
