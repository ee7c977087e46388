/*
 * Drives a four-bar panel of per-subject level and experience progress. Awake finds the bars and
 * their level and percent texts by child path, and SetCharacterInfo fills them from a
 * CharacterInfo. A caller then calls UpdateLengthByLevelUpCount each frame until
 * IsLevelUpAnimationEnd reports the target level and ratio. The stored character_info and
 * anim_count carry state between those calls.
 */
using UnityEngine;

public class ParameterGraph : MonoBehaviour
{
	CharacterInfo character_info;
	//******************************************************************
	// private:
	//******************************************************************
	private Bar[] param_bar;
	private TextObject3D[] gObjLevelText;
	private TextObject3D[] gObjPerText;

	// パラメータバーの本数
	private const int BAR_COUNT = 4;
	//--------------------------------------------------------------

	uint anim_count = 0;

	public void Awake()
	{
		int i = 0;
		anim_count = 0;
		param_bar = new Bar[BAR_COUNT];
		gObjLevelText = new TextObject3D[BAR_COUNT];
		gObjPerText = new TextObject3D[BAR_COUNT];
		for(i = 0; i < param_bar.Length; i++)
		{
			// Children must be named bar_N, LEVEL_TEXT/level_text_N and PER_TEXT/per_text_N for N
			// from 1 to 4.
			param_bar[i] = gameObject.transform.FindChild("bar_" + (i + 1)).transform.gameObject.GetComponent<Bar>();
			gObjLevelText[i] = gameObject.transform.FindChild("LEVEL_TEXT/level_text_" + (i + 1)).transform.gameObject.GetComponent<TextObject3D>();
			gObjPerText[i] = gameObject.transform.FindChild("PER_TEXT/per_text_" + (i + 1)).transform.gameObject.GetComponent<TextObject3D>();
		}
	}

	public void Start()
	{
	}


	public void Update()
	{
	}

	public void SetCharacterInfo(CharacterInfo character_info)
	{
		this.character_info = character_info;
		SetLevelText(0, character_info.subject_1_level);
		SetLevelText(1, character_info.subject_2_level);
		SetLevelText(2, character_info.subject_3_level);
		SetLevelText(3, character_info.subject_4_level);

		// 経験値バー情報セット
		SetRatioText(0, character_info.subject_1_exp, CharacterLogic.GetNextExp(character_info.subject_1_level));
		SetRatioText(1, character_info.subject_2_exp, CharacterLogic.GetNextExp(character_info.subject_2_level));
		SetRatioText(2, character_info.subject_3_exp, CharacterLogic.GetNextExp(character_info.subject_3_level));
		SetRatioText(3, character_info.subject_4_exp, CharacterLogic.GetNextExp(character_info.subject_4_level));
		param_bar[0].SetLengthByRatio2(character_info.subject_1_exp, CharacterLogic.GetNextExp(character_info.subject_1_level));
		param_bar[1].SetLengthByRatio2(character_info.subject_2_exp, CharacterLogic.GetNextExp(character_info.subject_2_level));
		param_bar[2].SetLengthByRatio2(character_info.subject_3_exp, CharacterLogic.GetNextExp(character_info.subject_3_level));
		param_bar[3].SetLengthByRatio2(character_info.subject_4_exp, CharacterLogic.GetNextExp(character_info.subject_4_level));
	}

	public void SetLevelText(uint subject_num, uint level)
	{
		gObjLevelText[subject_num].SetText(level.ToString());
	}
	public void SetRatioText(uint subject_num, float now, float next)
	{
		// ratio is now as a percentage of next. Results at or below 0, or at or above 100, show as
		// 0, and then two cases override to 100: next of -1, or now and next both 1. For example,
		// 30 of 120 shows 25, and 120 of 120 shows 0.
		float ratio = now / next * 100;
		// 表示するのは小数点以下切り捨てなので
		// 必ず１％以上できてしまうので回避
		if(ratio <= 0 || ratio >= 100)
		{
			ratio = 0;
		}
		// 最大ならば絶対に１００％
		if(next == -1)
		{
			ratio = 100;
		}
		else if(now == 1 && next == 1)
		{
			ratio = 100;
		}
		gObjPerText[subject_num].SetText(ratio.ToString("F0"));
	}
	public void SetRatioText(uint subject_num, float ratio)
	{
		ratio *= 100;	// 0〜1 = 0〜100%にする
		gObjPerText[subject_num].SetText(ratio.ToString("F0"));
	}

	public void SetLength(uint subject_num, float length)
	{
		param_bar[subject_num].SetScaleX(length);
	}

	/// <summary>
	/// subject_num is 1-based. While anim_count is below level_up_count, the bar animates toward
	/// full. When its scale reaches 1, the level is raised and the bar resets to 0, or stays full
	/// at MAX_LEVEL, which pushes anim_count past the count. Such a frame returns true. After that,
	/// the bar animates toward end_ratio.
	/// </summary>
	public bool UpdateLengthByLevelUpCount(uint level_up_count, uint subject_num, float end_ratio)
	{
		float scale_x = param_bar[subject_num - 1].transform.localScale.x;
		// バーが最大の場合は表示を１００％にする
		SetRatioText(subject_num - 1, scale_x, 1);
		if(anim_count >= level_up_count)
		{
			param_bar[subject_num - 1].UpdateAnimation(end_ratio);
		}
		else
		{

			param_bar[subject_num - 1].UpdateAnimation(1);
			if(scale_x >= 1)
			{
				CharacterLogic.AddSubjectLevel(ref character_info, subject_num, 1);
				uint cur_lv = CharacterLogic.GetSubjectLevelBySubjectNumber(character_info, subject_num);
				SetLevelText(subject_num - 1, cur_lv);
				// リセットする
				if(cur_lv < CharacterLogic.MAX_LEVEL)
				{
					param_bar[subject_num - 1].SetScale(new Vector3(0, 1, 1));
				}
				// 最大レベルだったらバーもちゃんとマックスまでにしとく
				else
				{
					anim_count = level_up_count;
					param_bar[subject_num - 1].SetScale(new Vector3(1, 1, 1));
				}
				anim_count++;	// アニメーション回数
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True only once both the stored level and the bar's scale have reached their targets.
	/// </summary>
	public bool IsLevelUpAnimationEnd(uint subject_num, uint end_level, float end_ratio)
	{
		if(CharacterLogic.GetSubjectLevelBySubjectNumber(character_info, subject_num) == end_level)
		{
			if(param_bar[subject_num - 1].transform.localScale.x >= end_ratio)
			{
				return true;
			}
		}
		return false;
	}
}
