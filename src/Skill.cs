/*
 * Lists the skill effect kinds and tracks the player's one skill. The constructor reads the saved
 * character's skill_type, sets how many frames the effect lasts and finds the icon. SetActive
 * starts counting, Update advances the count while active, and IsEffectTime tells whether the
 * count is still under the limit. SetCanActive hides the icon once the skill is spent.
 */
using UnityEngine;

/// <summary>
/// スキルの効果の種類（CharacterMaster の skill_type、GameDefine.SKILL_ID と同じ並び）
/// </summary>
public enum SkillType
{
	/// <summary>
	/// Numbering starts at 1, so a skill_type of 0 matches no member.
	/// </summary>
	WideTime1 = 1,		// 制限時間の進みを遅くする
	WideTime2,			// 制限時間を止める
	DeleteSelector,		// 間違いの選択肢を１つ消す
	DeleteBadSelector,	// 間違いの選択肢を２つ消す
	ResetQuiz,			// 問題を入れ替える
	BigTimer,			// 制限時間を元に戻す
}

/// <summary>
/// プレイヤーのキャラクターのスキル。１ゲームに１回使えて、使った問題の間だけ有効
/// </summary>
public class Skill
{
	//効果の種類（SkillType）
	public uint effect_type;

	//使用中か
	public bool is_active;

	//まだ使えるか
	private bool can_active;

	//使ってからのフレーム数
	private uint current_time;

	//効果の時間（フレーム）
	private uint effect_time;

	//使えることを示すアイコン
	private GameObject gObjIcon;

	public Skill(string icon_name)
	{
		//セーブデータのキャラクターのスキル
		effect_type = SaveDataManager.GetCharacterInfo().skill_type;

		//時間を変えるスキルは解答するまで、それ以外は発動の１秒間
		if(effect_type == (uint)SkillType.WideTime1 || effect_type == (uint)SkillType.WideTime2)
		{
			// MaxValue lasts as long as the skill stays active, since the counter never reaches it
			// in practice.
			effect_time = uint.MaxValue;
		}
		else
		{
			// One second of frames: IsEffectTime holds for counts 0 through FRM_PER_SEC minus 1.
			effect_time = GameDefine.FRM_PER_SEC;
		}

		gObjIcon = GameObject.Find(icon_name);
		is_active = false;
		can_active = true;
		current_time = 0;
	}

	public void SetActive(bool is_active)
	{
		this.is_active = is_active;
		// The count resets on both activation and deactivation, so the next activation starts from
		// zero.
		current_time = 0;
	}

	public bool IsActive()
	{
		return is_active;
	}

	//使えるかどうか（使えない時はアイコンを消す）
	public void SetCanActive(bool can_active)
	{
		this.can_active = can_active;
		if(gObjIcon != null)
		{
			gObjIcon.SetActive(can_active);
		}
	}

	public bool CanActive()
	{
		return can_active;
	}

	//毎フレーム呼ぶ
	public void Update()
	{
		if(is_active)
		{
			current_time++;
		}
	}

	public uint GetCurrentTime()
	{
		return current_time;
	}

	//効果の時間中か
	public bool IsEffectTime()
	{
		return is_active && current_time < effect_time;
	}
}
