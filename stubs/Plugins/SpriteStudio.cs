// Stand-in for the SpriteStudio player plug-in, written from its callers in src/: SsSprite plays an animation's
// frames over game time; SsAssetDatabase gives animations by name. The art is not here: every animation is a blank
// placeholder of SsAssetDatabase.PlaceholderFrames frames named after the request, unless the scene sets a sprite's
// own (SsSprite.anime: its frames and speed). The callers name these types both with and without
// `using UnityEngine.SS;`, so they are global and that namespace only has to exist.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SS { }

[System.Serializable]
public class SsAnimation
{
	public string name;
	public int EndFrame;		// last frame
	public float FPS = 30;
}

public class SsAssetDatabase
{
	public const int PlaceholderFrames = 60;
	static SsAssetDatabase instance;
	readonly Dictionary<string, SsAnimation> animes = new Dictionary<string, SsAnimation>();

	public static SsAssetDatabase Instance { get { return instance ?? (instance = new SsAssetDatabase()); } }

	public SsAnimation GetAnime(string name)
	{
		SsAnimation anime;
		if (!animes.TryGetValue(name, out anime))
			animes[name] = anime = new SsAnimation { name = name, EndFrame = PlaceholderFrames - 1 };
		return anime;
	}
}

/// <summary>
/// Plays from the start on its own; playback ends at EndFrame after PlayCount plays (0: forever), then calls
/// AnimationFinished and, with DestroyAtEnd, destroys its object. Play resumes from AnimFrame.
/// </summary>
public class SsSprite : MonoBehaviour
{
	public delegate void AnimationCallback(SsSprite sprite);

	public AnimationCallback AnimationFinished;
	public int PlayCount = 1;
	public bool DestroyAtEnd;
	public float AnimFrame;

	[SerializeField] SsAnimation anime;	// a description sets it with SsSprite.anime=@file.json
	float endFrame = -1;
	bool playing = true, finished;
	int played;

	public static GameObject CreateGameObject(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<SsSprite>();
		return go;
	}

	/// <summary>Without one set, the placeholder named after the object.</summary>
	public SsAnimation Animation
	{
		get { return anime ?? (anime = SsAssetDatabase.Instance.GetAnime(gameObject.name)); }
		set { anime = value; AnimFrame = 0; endFrame = -1; finished = false; played = 0; }
	}

	public float EndFrame
	{
		get { int last = Animation.EndFrame; return endFrame >= 0 && endFrame < last ? endFrame : last; }
		set { endFrame = value; }
	}

	public void Play() { playing = true; finished = false; played = 0; }

	public void Pause() { playing = false; }

	public bool IsAnimationFinished() { return finished; }

	void Awake()
	{
		if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
	}

	void Update()
	{
		if (!playing) return;
		AnimFrame += Time.deltaTime * Animation.FPS;
		float end = EndFrame;
		if (AnimFrame < end) return;
		if (PlayCount <= 0 || ++played < PlayCount) { AnimFrame = 0; return; }
		AnimFrame = end;
		playing = false;
		finished = true;
		if (AnimationFinished != null) AnimationFinished(this);
		if (DestroyAtEnd) Destroy(gameObject);
	}
}
