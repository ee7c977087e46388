// Stands in for Unity's coroutine machinery: YieldInstruction, Coroutine, WaitForSeconds, AsyncOperation,
// and their scheduling each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool level;   // a scene load: done at the start of the next frame
		public virtual bool isDone { get; internal set; }
		public virtual float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		Coroutine waiter;      // the coroutine waiting for this one to end
		object wait;
		int frame;
		float until;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			all.Add(c);
			c.Resume();
			return c;
		}

		internal static void Stop(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in all.FindAll(which)) c.waiter = null;
			all.RemoveAll(which);
		}

		void Resume()
		{
			try
			{
				if (!routine.MoveNext()) { Finish(); return; }
			}
			catch (Exception e) { Debug.LogException(e); Finish(); return; }
			wait = routine.Current;
			frame = Time.frameCount;
			if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
			else if (wait is IEnumerator) wait = Start(owner, (IEnumerator)wait);
			Coroutine child = wait as Coroutine;
			if (child != null && !child.done) child.waiter = this;
		}

		void Finish()
		{
			done = true;
			all.Remove(this);
			Coroutine w = waiter;
			waiter = null;
			if (w != null && all.Contains(w) && w.owner != null) w.Resume();
		}

		bool Ready()
		{
			if (frame >= Time.frameCount) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			PropertyInfo p = wait == null ? null : wait.GetType().GetProperty("isDone");
			if (p == null || p.PropertyType != typeof(bool)) return true;
			// A web request gets up to 10 s of real time, so runs do not depend on the network's speed.
			Stopwatch sw = Stopwatch.StartNew();
			bool isLevel = wait is AsyncOperation && ((AsyncOperation)wait).level;
			while (!(bool)p.GetValue(wait, null))
			{
				if (isLevel || sw.ElapsedMilliseconds > 10000) return false;
				Thread.Sleep(1);
			}
			return true;
		}

		// Resumes every coroutine whose wait is over; those of destroyed behaviours end.
		internal static void Run()
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (!all.Contains(c)) continue;
				if (c.owner == null) { all.Remove(c); continue; }
				if (c.Ready()) c.Resume();
			}
		}
	}
}
