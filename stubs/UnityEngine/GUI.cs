// Stands in for Unity's immediate-mode GUI: nothing is drawn; GUI.Button is true in the OnGUI of the
// frame the host clicked its label (Host.Click). Labels are noted in Host.GuiTexts.
namespace UnityEngine
{
	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static bool Button(Rect position, string text) { return Host.Clicked(text); }
		public static void Label(Rect position, string text) { Host.GuiTexts.Add("[label] " + text); }
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
