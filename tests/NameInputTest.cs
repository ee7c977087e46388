// Texture encrypt/decrypt tool (job 18): a PNG header of our own, encrypted with the project's AesCryptography as the
// asset "test" of a data folder of the test's own, shown by NameInput, then its Decrypt and Encrypt buttons.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class NameInputTest : GameTest
{
	static byte[] Png(int w, int h)
	{
		var b = new byte[33];
		new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(b, 0);
		b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h; b[24] = 8; b[25] = 2;
		return b;
	}

	[Fact]
	public void DecryptShowsTheTextureEncryptDoesNot()
	{
		string data = Path.Combine(Saves, "data"), res = Path.Combine(data, "Resources");
		Directory.CreateDirectory(res);
		foreach (string f in Directory.GetFiles(Path.Combine(Application.dataPath, "Resources"), "*", SearchOption.AllDirectories))
		{
			string to = res + f.Substring(Path.Combine(Application.dataPath, "Resources").Length);
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		File.WriteAllBytes(Path.Combine(res, "test.bytes"), new AesCryptography().Encrypt(Png(85, 77)));
		string dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", data);
		try
		{
			Load("NameInput");
			SpriteRenderer target = GameObject.Find("target").GetComponent<SpriteRenderer>();
			Assert.Equal(8, target.sprite.texture.width);
			foreach (string button in new[] { "Decrypt", "Decrypt" })
			{
				Host.Click(button);
				Host.Step();
				Assert.Equal(new[] { 85, 77 }, new[] { target.sprite.texture.width, target.sprite.texture.height });
			}
			Host.Click("Encrypt");
			Host.Step();
			Assert.Equal(8, target.sprite.texture.width);
		}
		finally { Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataPath); }
	}
}
