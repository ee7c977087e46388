// Stands in for Unity's Time: game time advanced by Host.Step, one frame = 1/60 s.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Host.FrameTime; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
