// Part of the stand-in for the Unity engine: renderers, TextMesh, Camera, AudioSource, 2D colliders.
// Nothing is drawn or heard; the components keep their state as Unity's do.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		int owner;
		public bool enabled = true;
		// As in Unity, the renderer gets its own copy of the material on first use (an instantiated copy makes its own again).
		public Material material
		{
			get
			{
				if (mat == null || owner != GetInstanceID()) { mat = mat == null ? new Material() : new Material(mat); owner = GetInstanceID(); }
				return mat;
			}
			set { mat = value; owner = GetInstanceID(); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		// The camera of the object tagged MainCamera.
		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go != null ? go.GetComponent<Camera>() : null; }
		}

		// An orthographic camera looking along +z without rotation: a pixel is 2*orthographicSize/pixel height world units.
		Rect PixelRect(out float unit)
		{
			Rect r = new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
			unit = 2f * orthographicSize / r.height;
			return r;
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit;
			Rect r = PixelRect(out unit);
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - r.center.x) * unit, c.y + (p.y - r.center.y) * unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			float unit;
			Rect r = PixelRect(out unit);
			Vector3 c = transform.position;
			return new Vector3(r.center.x + (w.x - c.x) / unit, r.center.y + (w.y - c.y) / unit, w.z - c.z);
		}
	}

	// No sound: the source keeps its settings and prints what it plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		// What would be heard is printed: "[sound] name" (" loop" for a looping clip)
		public void Play() { Heard(clip, loop); }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { Heard(clip, false); }
		static void Heard(AudioClip c, bool loop) { lock (typeof(Debug)) System.Console.Out.WriteLine("[sound] " + (c == null ? "null" : c.name) + (loop ? " loop" : "")); }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}
}
