// Screen fitting (job 20) on TrialGallery's camera rig: GameCamera's letterbox for another aspect than 2:3, the margins
// ScreenMarginFiller fills, GameInput's layout coordinates (640x960) and ScreenScale's cap on the height.
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTest : GameTest
{
	static void OnScreen(int w, int h, System.Action test)
	{
		EnsureBundles();
		Screen.SetResolution(w, h, true, 15);
		try { test(); }
		finally { Screen.SetResolution(640, 960, true, 15); }
	}

	// 600x1024 is taller than 2:3 (bars top and bottom), 768x1024 wider (bars left and right), 640x960 fits.
	[Theory]
	[InlineData(600, 1024, "0,0.0605,1,0.8789", 0, 62, 0.9375f, "tile_width (x:0.00, y:0.00, width:600.00, height:62.00)|tile_width (x:0.00, y:962.00, width:600.00, height:62.00)")]
	[InlineData(768, 1024, "0.0556,0,0.8889,1", 42, 0, 1.0667f, "tile_height (x:0.00, y:0.00, width:42.67, height:1024.00)|tile_height (x:725.33, y:0.00, width:42.67, height:1024.00)")]
	[InlineData(640, 960, "0,0,1,1", 0, 0, 1f, "")]
	public void LetterboxMarginsAndLayoutInput(int w, int h, string rect, int offX, int offY, float scale, string margins)
	{
		OnScreen(w, h, () =>
		{
			Load("TrialGallery");
			Rect r = Camera.main.rect;
			Assert.Equal(rect, string.Join(",", new[] { r.x, r.y, r.width, r.height }.Select(v => System.Math.Round(v, 4))));
			Assert.Equal(r, GUICamera.Instance.GetComponent<Camera>().rect);
			Assert.Equal(new[] { offX, offY }, new[] { GUICamera.Instance.m_ScreenOffsetX, GUICamera.Instance.m_ScreenOffsetY });
			Assert.Equal(scale, GUICamera.Instance.m_ScreenScale.y, 3);
			Assert.Equal(margins, string.Join("|", Host.GuiTexts.Where(t => t.StartsWith("[texture] tile_")).Select(t => t.Substring(10, t.Length - 21))));
			// a point 2 left of and 2.5 above the camera's centre, in the 640x960 layout (y down)
			new GameObject("probe").transform.position = new Vector3(-2f, 2.5f, 0f);
			Assert.True(Host.Hold("probe"));
			Host.Step();
			Assert.True(GameInput.GetOnDown() && GameInput.GetOn());
			Vector2 p = GameInput.GetPos();
			Assert.InRange(p.x, 127f, 129f);
			Assert.InRange(p.y, 239f, 241f);
			Vector2 px = new Vector2(Input.mousePosition.x, h - Input.mousePosition.y);
			Assert.True(GameInput.CheckTouch(px, new Rect(100, 200, 60, 60)));
			Assert.False(GameInput.CheckTouch(px, new Rect(160, 200, 60, 60)));
			Host.Release();
			Host.Step();
			Assert.True(GameInput.GetOnUp() && !GameInput.GetOn());
		});
	}

	// The first scene's ScreenScale lowers a screen over 1024 high, keeping its aspect; later scenes letterbox that.
	[Theory]
	[InlineData(1080, 1920, 576, 1024, "tile_width (x:0.00, y:0.00, width:576.00, height:80.00)")]
	[InlineData(600, 1024, 600, 1024, "tile_width (x:0.00, y:0.00, width:600.00, height:62.00)")]
	public void ScreenScaleCapsTheHeight(int w, int h, int w2, int h2, string margin)
	{
		OnScreen(w, h, () =>
		{
			Load("LogoScene");
			Assert.Equal(new[] { w2, h2 }, new[] { Screen.width, Screen.height });
			Load("TrialGallery");
			Assert.Contains("[texture] " + margin + " alpha 1.00", Host.GuiTexts);
		});
	}
}
