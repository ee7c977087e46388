/*
 * Covers the screen for fades. FadeOut or FadeIn stores the direction, duration, tint and
 * callback. Update advances a timer and turns elapsed time over duration into alpha. OnGUI draws
 * the mask texture tinted black or white at that alpha. Starting a new fade replaces a running one
 * and its callback. Nothing is drawn until UpdateMaskTexture supplies a texture.
 */
using UnityEngine;

/// <summary>
/// 画面全体をマスクのテクスチャで覆うフェード。FadeOutで覆い、FadeInで戻す。終わったらコールバックを呼ぶ
/// </summary>
public class FadeCamera : SingletonMonoBehaviour<FadeCamera>
{
	private Texture mask_texture;
	private float alpha = 0.0f;
	private bool is_white = false;

	private bool is_fading = false;
	private bool is_fade_out = false;
	private float fade_time = 0.0f;
	private float fade_timer = 0.0f;
	private System.Action fade_end_callback;

	void Awake()
	{
		CheckInstance();
	}

	public void UpdateMaskTexture(Texture texture)
	{
		mask_texture = texture;
	}

	/// <summary>
	/// time秒かけて画面を覆う
	/// </summary>
	public void FadeOut(float time, bool is_white, System.Action callback)
	{
		StartFade(true, time, is_white, callback);
	}

	/// <summary>
	/// time秒かけて覆いを外す
	/// </summary>
	public void FadeIn(float time, bool is_white, System.Action callback)
	{
		StartFade(false, time, is_white, callback);
	}

	private void StartFade(bool is_fade_out, float time, bool is_white, System.Action callback)
	{
		this.is_fade_out = is_fade_out;
		this.is_white = is_white;
		fade_time = time;
		fade_timer = 0.0f;
		fade_end_callback = callback;
		is_fading = true;
	}

	void Update()
	{
		if (!is_fading)
		{
			return;
		}
		fade_timer += Time.deltaTime;
		// A time of zero or less finishes on the first Update. With 0.5 s and 0.25 elapsed, the
		// rate is 0.5, so alpha is 0.5 in either direction.
		float rate = fade_time > 0.0f ? Mathf.Clamp01(fade_timer / fade_time) : 1.0f;
		alpha = is_fade_out ? rate : 1.0f - rate;
		if (rate >= 1.0f)
		{
			is_fading = false;
			// The callback is cleared before it runs, so a callback that starts another fade keeps
			// that fade's new callback.
			System.Action callback = fade_end_callback;
			fade_end_callback = null;
			if (callback != null)
			{
				callback();
			}
		}
	}

	void OnGUI()
	{
		if (alpha <= 0.0f || mask_texture == null)
		{
			return;
		}
		float c = is_white ? 1.0f : 0.0f;
		GUI.color = new Color(c, c, c, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mask_texture);
		// The colour is restored so later GUI drawing in the frame is not tinted.
		GUI.color = Color.white;
	}
}
