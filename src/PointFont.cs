/*
 * Shows a number as digit sprites. LoadSpriteData loads ten sprites through ResourcesCommon and
 * must run before SetNumber. SetNumber creates child SpriteRenderers on demand, one per digit,
 * running leftward from the origin. It reuses them on later calls and hides any beyond the current
 * length.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 数字のスプライトで点数を表示する（子オブジェクトに1桁ずつ右詰めで並べる）
/// </summary>
public class PointFont : OriginalFont
{
	// 1桁の幅
	private const float DIGIT_WIDTH = 0.5f;

	private Sprite[] number_sprites;
	private List<SpriteRenderer> digits = new List<SpriteRenderer>();

	/// <summary>
	/// 数字0～9のスプライトを読み込む（font_typeは数字フォントの種類）
	/// </summary>
	public void LoadSpriteData(int font_type)
	{
		resource_path = "Font/point_" + font_type + "_";
		// This sets the shared RootDir, which also affects later ResourcesCommon loads elsewhere.
		ResourcesCommon.RootDir = "NotAssetBundle/";
		number_sprites = new Sprite[10];
		for (int i = 0; i < number_sprites.Length; i++)
		{
			number_sprites[i] = ResourcesCommon.LoadSprite(resource_path + i);
		}
	}

	/// <summary>
	/// 整数部分を表示する
	/// </summary>
	public void SetNumber(float number)
	{
		// The cast truncates toward zero, so 12.9 shows 12.
		string text = ((int)number).ToString();
		while (digits.Count < text.Length)
		{
			GameObject digit = new GameObject("digit_" + digits.Count);
			digit.transform.parent = transform;
			// Digit i sits DIGIT_WIDTH times i to the left: units at x 0, tens at -0.5.
			digit.transform.localPosition = new Vector3(-DIGIT_WIDTH * digits.Count, 0.0f, 0.0f);
			digit.transform.localScale = Vector3.one;
			digits.Add(digit.AddComponent<SpriteRenderer>());
		}
		for (int i = 0; i < digits.Count; i++)
		{
			digits[i].enabled = i < text.Length;
			if (i < text.Length)
			{
				// Digit i is the i-th character from the end, so for 305, i=0 is '5', i=1 is '0'
				// and i=2 is '3'. Subtracting '0' gives the sprite index.
				digits[i].sprite = number_sprites[text[text.Length - 1 - i] - '0'];
			}
		}
	}
}
