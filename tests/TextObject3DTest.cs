// TextObject3D's typewriter cursor, which the quiz text and the ADV messages rest on.
using UnityEngine;
using Xunit;

public class TextObject3DTest : GameTest
{
	[Fact]
	public void CursorShowsTimeBySpeedCharactersThenFlagsFullAndRestartsOnInit()
	{
		var go = new GameObject("msg_txt");
		TextMesh mesh = go.AddComponent<TextMesh>();
		TextObject3D t = go.AddComponent<TextObject3D>();
		t.SetParam(0, 0, false, 0);
		t.UpdateTextCursol("0123456789");
		Assert.Equal("", mesh.text);
		t.SetCursolSpeed(25);  // characters a second; one call a frame of 1/60 s
		for (int i = 1; i < 10; i++) t.UpdateTextCursol("0123456789");
		Assert.Equal("0123", mesh.text);
		for (int i = 10; i < 23; i++) t.UpdateTextCursol("0123456789");
		Assert.Equal("012345678", mesh.text);
		Assert.False(t.IsFullDisp());
		t.UpdateTextCursol("0123456789"); t.UpdateTextCursol("0123456789");
		Assert.Equal("0123456789", mesh.text);
		Assert.True(t.IsFullDisp());
		t.UpdateTextCursol("0123456789");
		Assert.Equal("0123456789", mesh.text);
		t.InitTextCursol();
		Assert.False(t.IsFullDisp());
		for (int i = 0; i < 5; i++) t.UpdateTextCursol("ABCDEF");
		Assert.Equal("AB", mesh.text);
		Assert.False(t.is_full_disp);
	}
}
