// Stands in for Unity's Physics2D: no geometry; the collider at any point is that of the object the host
// points at (Host.Pointed), if it is active and has an enabled Collider2D.
namespace UnityEngine
{
	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			GameObject g = Host.Pointed;
			if (g == null || !g.inScene || !g.activeInHierarchy) return null;
			Collider2D c = g.GetComponent<Collider2D>();
			return c != null && c.enabled ? c : null;
		}
	}
}
