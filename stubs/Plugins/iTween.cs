// Stand-in for the iTween tweening plug-in, written from its callers in src/: MoveTo (x/y/z or path), ScaleTo,
// RotateTo, FadeTo, ColorTo, ShakePosition, Stop, Hash. A tween is an iTween component on the tweened object that
// moves its values over game time and, when done, sends oncomplete to oncompletetarget and removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only seven curves, while iTween's EaseType has many more in another order, so only the names
	/// carry over.
	/// </summary>
	public enum EaseType { linear, easeInSine, easeOutSine, easeInCubic, easeOutCirc, easeOutBounce, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	const float DefaultTime = 1.0f;
	static readonly List<iTween> tweens = new List<iTween>();
	static readonly System.Random random = new System.Random();

	string kind;
	Hashtable args;
	float time, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;
	bool forward = true, done;
	Vector3 from, to;
	Vector3[] points;
	List<Component> painted;
	Color[] colorFrom, colorTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd count silently drops the last key, whereas iTween's Hash logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void ColorTo(GameObject target, Color color, float time) { Launch(target, "color", Hash("color", color, "time", time)); }

	/// <summary>Stops every tween on the object where it stands.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in Running(target)) t.End();
	}

	static List<iTween> Running(GameObject target)
	{
		tweens.RemoveAll(t => t == null);
		return tweens.FindAll(t => !t.done && t.gameObject == target);
	}

	// A call with the same arguments as the running tween of its kind leaves it running (callers repeat the call
	// every frame until it is done); other arguments replace it.
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween t in Running(target))
		{
			if (t.kind != kind) continue;
			if (Same(t.args, args)) return;
			t.End();
		}
		iTween tween = target.AddComponent<iTween>();
		tween.Init(kind, args);
		tweens.Add(tween);
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	void End()
	{
		done = true;
		Destroy(this);
	}

	float Get(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	Vector3 Target(Vector3 v) { return new Vector3(Get("x", v.x), Get("y", v.y), Get("z", v.z)); }

	/// <summary>
	/// Keys such as delay, speed, islocal, onstart and onupdate are ignored here, while iTween
	/// honours them.
	/// </summary>
	void Init(string kind, Hashtable args)
	{
		this.kind = kind;
		this.args = args;
		time = Get("time", DefaultTime);
		if (args.ContainsKey("easetype")) ease = (EaseType)args["easetype"];
		if (args.ContainsKey("looptype")) loop = (LoopType)args["looptype"];
		Transform tr = transform;
		switch (kind)
		{
		case "move":
			from = tr.position;
			Vector3[] path = args["path"] as Vector3[];
			if (path != null) { points = new Vector3[path.Length + 1]; points[0] = from; path.CopyTo(points, 1); }
			else to = Target(from);
			break;
		case "scale": from = tr.localScale; to = Target(from); break;
		case "rotate": from = tr.eulerAngles; to = Target(from); break;
		case "shake": from = tr.position; to = new Vector3(Get("x", 0), Get("y", 0), Get("z", 0)); break;
		case "color":
			painted = new List<Component>();
			Collect(tr);
			colorFrom = new Color[painted.Count];
			colorTo = new Color[painted.Count];
			for (int i = 0; i < painted.Count; i++)
			{
				colorFrom[i] = GetColor(painted[i]);
				colorTo[i] = args.ContainsKey("color") ? (Color)args["color"] : colorFrom[i];
				if (args.ContainsKey("alpha")) colorTo[i].a = Get("alpha", 1);
			}
			break;
		}
	}

	// The object's and its children's renderers (their material colour), or a TextMesh that has no renderer.
	void Collect(Transform tr)
	{
		Component c = tr.GetComponent<Renderer>();
		if (c == null) c = tr.GetComponent<TextMesh>();
		if (c != null) painted.Add(c);
		for (int i = 0; i < tr.childCount; i++) Collect(tr.GetChild(i));
	}

	static Color GetColor(Component c)
	{
		Renderer r = c as Renderer;
		return r != null ? r.material.color : ((TextMesh)c).color;
	}

	static void SetColor(Component c, Color color)
	{
		Renderer r = c as Renderer;
		if (r != null) r.material.color = color;
		else ((TextMesh)c).color = color;
	}

	// A copy made by Instantiate along with its object is no tween of its own.
	void Start()
	{
		if (!tweens.Contains(this)) End();
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		float p = time <= 0 ? 1 : Math.Min(1, elapsed / time);
		float e = p >= 1 ? 1 : Ease(p);
		Apply(forward ? e : 1 - e);
		if (p < 1) return;
		elapsed = 0;
		if (loop == LoopType.pingPong) { forward = !forward; return; }
		if (loop == LoopType.loop) return;
		End();
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args["oncompletetarget"] as GameObject;
			if (target == null) target = gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply(float e)
	{
		Transform tr = transform;
		switch (kind)
		{
		case "move": tr.position = points != null ? OnPath(e) : Lerp(from, to, e); break;
		case "scale": tr.localScale = Lerp(from, to, e); break;
		case "rotate": tr.eulerAngles = Lerp(from, to, e); break;
		case "shake":
			float k = 1 - e;
			tr.position = e >= 1 ? from : from + new Vector3(to.x * Rand() * k, to.y * Rand() * k, to.z * Rand() * k);
			break;
		case "color":
			for (int i = 0; i < painted.Count; i++)
				if (painted[i] != null) SetColor(painted[i], e >= 1 ? colorTo[i] : e <= 0 ? colorFrom[i] : Lerp(colorFrom[i], colorTo[i], e));
			break;
		}
	}

	static float Rand() { return (float)(random.NextDouble() * 2 - 1); }

	static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return t >= 1 ? b : t <= 0 ? a : new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	static Color Lerp(Color a, Color b, float t)
	{
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	static float Distance(Vector3 a, Vector3 b)
	{
		float x = b.x - a.x, y = b.y - a.y, z = b.z - a.z;
		return (float)Math.Sqrt(x * x + y * y + z * z);
	}

	// Straight segments through the nodes, at even speed.
	Vector3 OnPath(float e)
	{
		// iTween moves along a curve (Catmull-Rom) through the nodes instead, so positions between
		// nodes differ.
		float total = 0;
		for (int i = 1; i < points.Length; i++) total += Distance(points[i - 1], points[i]);
		float left = e * total;
		for (int i = 1; i < points.Length; i++)
		{
			float d = Distance(points[i - 1], points[i]);
			if (left <= d && d > 0) return Lerp(points[i - 1], points[i], left / d);
			left -= d;
		}
		return points[points.Length - 1];
	}

	float Ease(float t)
	{
		switch (ease)
		{
		case EaseType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
		case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
		case EaseType.easeInCubic: return t * t * t;
		case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
		case EaseType.easeOutExpo: return 1 - (float)Math.Pow(2, -10 * t);
		case EaseType.easeOutBounce:
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
		default: return t;
		}
	}
}
