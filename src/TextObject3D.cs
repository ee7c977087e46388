/*
 * Writes text to the TextMesh on its own object, either all at once or as a growing prefix. For
 * the typewriter effect the caller resets with InitTextCursol, sets a speed, then passes the full
 * text to UpdateTextCursol every frame and polls IsFullDisp. ScaleAnimation, also called every
 * frame, pulses around the scale it found on its first call until StopAnimation restores that
 * scale.
 */
using UnityEngine;

/// <summary>
/// 同じオブジェクトのTextMeshに文字を表示する。カーソルで1文字ずつ表示（タイプライター）もできる
/// </summary>
public class TextObject3D : MonoBehaviour
{
	// 拡縮アニメーションの拡大率（1秒ごとに1回脈打つ）
	private const float SCALE_ANIM_RATE = 0.2f;

	// 全文表示済みフラグ
	public bool is_full_disp = false;

	// 表示している文字数
	private int cursol = 0;
	// カーソルの経過時間（秒）
	private float cursol_time = 0.0f;
	// 1秒に表示する文字数
	private uint cursol_speed = 0;

	private bool is_scale_anim = false;
	private float scale_anim_time = 0.0f;
	private Vector3 base_scale;

	public void SetText(string text)
	{
		GetComponent<TextMesh>().text = text;
	}

	public void SetTextColor(Color color)
	{
		GetComponent<TextMesh>().color = color;
	}

	/// <summary>
	/// カーソルの状態をまとめて設定する
	/// </summary>
	public void SetParam(int cursol, float cursol_time, bool is_full_disp, uint cursol_speed)
	{
		this.cursol = cursol;
		this.cursol_time = cursol_time;
		this.is_full_disp = is_full_disp;
		this.cursol_speed = cursol_speed;
	}

	/// <summary>
	/// 1秒に表示する文字数
	/// </summary>
	public void SetCursolSpeed(uint speed)
	{
		cursol_speed = speed;
	}

	/// <summary>
	/// カーソルを先頭に戻す
	/// </summary>
	public void InitTextCursol()
	{
		cursol = 0;
		cursol_time = 0.0f;
		is_full_disp = false;
	}

	/// <summary>
	/// 毎フレーム呼ぶ。経過時間×速度の文字数までtextを表示し、全文が出たらis_full_dispを立てる
	/// </summary>
	public void UpdateTextCursol(string text)
	{
		cursol_time += Time.deltaTime;
		// Example: speed 20 after 0.26 s gives (int)5.2 = 5 characters; with speed 0 nothing
		// shows, and only empty text counts as fully shown.
		cursol = Mathf.Min((int)(cursol_time * cursol_speed), text.Length);
		SetText(text.Substring(0, cursol));
		if (cursol >= text.Length)
		{
			is_full_disp = true;
		}
	}

	public bool IsFullDisp()
	{
		return is_full_disp;
	}

	public void SetScale(Vector3 scale)
	{
		transform.localScale = scale;
	}

	/// <summary>
	/// 毎フレーム呼ぶ。呼び始めのスケールを基準に脈打つように拡縮する
	/// </summary>
	public void ScaleAnimation()
	{
		if (!is_scale_anim)
		{
			is_scale_anim = true;
			scale_anim_time = 0.0f;
			base_scale = transform.localScale;
		}
		scale_anim_time += Time.deltaTime;
		// |sin(πt)| repeats every second, so the scale peaks at 1.2 times base at 0.5 s and is
		// back to base at each whole second.
		transform.localScale = base_scale * (1.0f + SCALE_ANIM_RATE * Mathf.Abs(Mathf.Sin(scale_anim_time * Mathf.PI)));
	}

	/// <summary>
	/// 拡縮アニメーションを止めて基準のスケールに戻す
	/// </summary>
	public void StopAnimation()
	{
		if (is_scale_anim)
		{
			is_scale_anim = false;
			transform.localScale = base_scale;
		}
	}
}
