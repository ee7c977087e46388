// Stands in for Unity's Behaviour and MonoBehaviour: enabled, coroutines, Invoke.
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
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		// Runs to its first yield now; a coroutine cannot start on an inactive object (Unity logs an error).
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.Method(GetType(), methodName, false);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e;
			try { e = (IEnumerator)m.Invoke(this, null); }
			catch (TargetInvocationException x) { Debug.LogException(x.InnerException); return null; }
			return StartCoroutine(e);
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (!go.inScene || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}
		public void StopAllCoroutines() { Coroutine.Stop(c => c.owner == this); }

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time });
		}
	}
}
