// Stands in for Unity's immediate-mode GUI: nothing is drawn; GUI.Button is true in the OnGUI of the
// frame the host clicked its label (Host.Click). Labels and textures are noted in Host.GuiTexts.
namespace UnityEngine
{
	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static bool Button(Rect position, string text) { return Host.Clicked(text); }
		public static void Label(Rect position, string text) { Host.GuiTexts.Add("[label] " + text); }
		// Noted in Host.GuiTexts as "[texture] name rect alpha"
		public static void DrawTexture(Rect position, Texture image)
		{
			Host.GuiTexts.Add(string.Format("[texture] {0} {1} alpha {2:F2}", image == null ? "null" : image.name, position, color.a));
		}
	}
}
