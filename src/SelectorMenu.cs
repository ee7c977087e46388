/*
 * Treats a set of CButtons as one menu, applying position, alpha, text and animation calls to each
 * of them. World positions are cached at construction so that InitPositions can restore each
 * button's children. SlideInAnimation starts moving a button once elapsed time reaches its entry
 * in anim_start_frame_tbl.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using CallBackFunc = System.Action<System.Collections.Generic.Dictionary<Data.Key,System.Collections.Generic.List<System.Object>>>;

public class SelectorMenu
{
	//******************************************************************
	// private:
	//******************************************************************
	private const string skillEfffectAnimName = "quest02_anime_1_ssa";

	//--------------------------------------------------------------
	// about Animation:
	//--------------------------------------------------------------
	public float anim_frame = 0;
	/// <summary>
	/// Start times in seconds, indexed like button; the table needs at least as many entries as
	/// there are buttons.
	/// </summary>
	public float[] anim_start_frame_tbl = null;

	public CButton[] button = null;
	public List<Vector3> chachedPositions;

	//******************************************************************
	// public:
	//******************************************************************
	public SelectorMenu(ref CButton[] btn, float[] frame_tbl)
	{
		button = btn;
		anim_start_frame_tbl = frame_tbl;
		chachedPositions = new List<Vector3>();
		foreach(var b in btn)
		{
			chachedPositions.Add(b.gameObject.transform.position);
		}
	}

	//ボタンの位置を設定
	public void SetPositionX(float pos_x)
	{
		int i = 0;

		for(i=0; i < button.Length ; i++)
		{
			button[i].SetPositionX(pos_x);
		}
	}
	//アルファ値を設定　★0〜1
	public void SetAlpha(float alpha)
	{
		int i = 0;
		for(i=0; i < button.Length; i++)
		{
			button[i].SetAlpha(alpha);
		}
	}
	//ボタンのテキストを設定
	public void SetText(string[] texts)
	{
		int i = 0;
		for(i = 0; i < texts.Length; i++)
		{
			button[i].SetText(texts[i]);
		}
	}

	//--------------------------------------------------------------
	// 位置情報を初期値にリセットする
	//--------------------------------------------------------------
	public void InitPositions()
	{
		int i = 0;
		foreach(var btn in button)
		{
			//子供すべてに設定する（子供はTEXTとEFFECT)
			for (int j = 0, size = btn.gameObject.transform.childCount; j < size; ++j) 
			{
				Transform childTransform = btn.gameObject.transform.GetChild(j);
				// Each child is placed at its button's cached position; the button itself is not
				// moved.
				childTransform.position = chachedPositions[i];
			}
			++i;
		}
	}

	//搭乗時間初期化
	public void InitAnimationFrame()
	{
		anim_frame = 0;
	}

	public void ChangeAnimationFrame()
	{
		// Ordering by a fresh Guid per element yields a random permutation of the same start
		// times.
		float[] table = anim_start_frame_tbl.OrderBy(i => System.Guid.NewGuid()).ToArray();
		anim_start_frame_tbl = table;
	}

	//スライドインアニメーション
	public void SlideInAnimation(float pos_x, float frame)
	{
		int i = 0;
		// anim_frame counts seconds since InitAnimationFrame. With the table {0, 0.1, 0.2}, after
		// 0.15 s the first two buttons move on each call and the third still waits.
		anim_frame += Time.deltaTime;
		for(i = 0; i < button.Length ; i++)
		{
			if(anim_start_frame_tbl[i] <= anim_frame)
			{
				button[i].MovePositionX(pos_x, frame);
			}
		}
	}
	//フェードインアニメーション
	public void FadeInAnimation(float alpha, float time)
	{
		int i = 0;
		for(i = 0; i < button.Length ; i++)
		{
			button[i].MoveColorAlpha(alpha, time);
		}
	}
	
	//ボタンの数を返す
	public int GetButtonCount()
	{
		return button.Length;
	}

	//ボタンのイベントを返す
	public bool CheckTouchButton()
	{
		int i = 0;
		
		for(i=0; i < button.Length ; i++) 
		{
			if(button[i].OnTouchEvent())
			{
				return true;
			}
		}
		return false;
	}
	//選択肢を表示・非表示する
	public List<Vector3> SetActiveByIndex(uint[] index, bool enable)
	{
		int i = 0;
		List<Vector3> tbl = new List<Vector3>();
		for(i = 0; i < index.Length; i++)
		{
			// Returns the listed buttons' world positions from before the change. Hiding fades
			// them to 0 over 0.25 and calls MovePositionX toward x 7.
			tbl.Add(button[index[i]].gameObject.transform.position);
			button[index[i]].MoveColorAlpha(enable ? 1 : 0, 0.25f);
			if(!enable) button[index[i]].MovePositionX(7, 1);
		}
		return tbl;
	}
}
