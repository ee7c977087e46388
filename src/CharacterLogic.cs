/*
 * Holds the subject growth rules as static methods over a CharacterInfo passed by ref. Per-subject
 * level and experience are read and written through subject-number switches. AddExp turns gained
 * experience into levels. CanRevolution chooses the next character from the master links, and
 * Revolution applies it. GetDifficultLevel maps a subject level to the quiz condition it unlocks.
 * Subject numbers outside 1 to 5 read as zero, and writes to them are ignored.
 */
using UnityEngine;

/// <summary>
/// キャラクターの成長ルール（科目レベル、経験値、革命＝進化、難易度開放）
/// 科目番号は 1 から（1:アニメ・娯楽 2:スポーツ 3:芸能 4:学問）
/// </summary>
public class CharacterLogic
{
	//最大レベル
	public const uint MAX_LEVEL = 20;

	//次のレベルまでの経験値の基本値（レベル x この値）
	public const float NEXT_EXP_BASE = 50.0f;

	//マスター情報をキャラクター情報にセットする（レベル、経験値はそのまま）
	public static void SetMasterToCharacterInfo(ref CharacterInfo info, CharacterMasterInfo ms_info)
	{
		info.id = ms_info.id;
		info.next_id_1 = ms_info.next_id_1;
		info.next_id_2 = ms_info.next_id_2;
		info.is_branch = ms_info.is_branch;
		info.next_character_subject_1 = ms_info.next_character_subject_1;
		info.next_character_subject_2 = ms_info.next_character_subject_2;
		info.next_revolution_level = ms_info.next_revolution_level;
		info.character_type = ms_info.character_type;
		info.thumbnail = ms_info.thumbnail;
		info.skill_id = ms_info.skill_id;
		info.skill_type = ms_info.skill_type;
	}

	//科目のレベルを取得する
	public static uint GetSubjectLevelBySubjectNumber(CharacterInfo info, uint subject)
	{
		switch(subject)
		{
			case 1: return info.subject_1_level;
			case 2: return info.subject_2_level;
			case 3: return info.subject_3_level;
			case 4: return info.subject_4_level;
			case 5: return info.subject_5_level;
		}
		return 0;
	}

	//科目のレベルをセットする
	public static void SetSubjectLevel(ref CharacterInfo info, uint subject, uint level)
	{
		switch(subject)
		{
			case 1: info.subject_1_level = level; break;
			case 2: info.subject_2_level = level; break;
			case 3: info.subject_3_level = level; break;
			case 4: info.subject_4_level = level; break;
			case 5: info.subject_5_level = level; break;
		}
	}

	//科目のレベルを上げる（最大レベルまで）
	public static void AddSubjectLevel(ref CharacterInfo info, uint subject, uint add_level)
	{
		// The cap is applied after adding, so level 18 plus 5 is stored as 20.
		uint level = GetSubjectLevelBySubjectNumber(info, subject) + add_level;
		SetSubjectLevel(ref info, subject, (level > MAX_LEVEL) ? MAX_LEVEL : level);
	}

	//科目の経験値を取得する
	public static float GetSubjectExp(CharacterInfo info, uint subject)
	{
		switch(subject)
		{
			case 1: return info.subject_1_exp;
			case 2: return info.subject_2_exp;
			case 3: return info.subject_3_exp;
			case 4: return info.subject_4_exp;
			case 5: return info.subject_5_exp;
		}
		return 0.0f;
	}

	//科目の経験値をセットする
	private static void SetSubjectExp(ref CharacterInfo info, uint subject, float exp)
	{
		switch(subject)
		{
			case 1: info.subject_1_exp = exp; break;
			case 2: info.subject_2_exp = exp; break;
			case 3: info.subject_3_exp = exp; break;
			case 4: info.subject_4_exp = exp; break;
			case 5: info.subject_5_exp = exp; break;
		}
	}

	//次のレベルまでの経験値（最大レベルは -1）
	public static float GetNextExp(uint level)
	{
		if(level >= MAX_LEVEL)
		{
			// -1 means no next level exists, so callers test for a positive value before dividing
			// by it.
			return -1.0f;
		}
		// The requirement grows linearly: level 3 needs 150 to reach level 4.
		return NEXT_EXP_BASE * level;
	}

	//経験値を足してレベルを上げる。上がったレベル数を返す
	//経験値は今のレベルの中での値（レベルが上がると次のレベル分を引く）
	public static uint AddExp(ref CharacterInfo info, uint subject, float exp)
	{
		uint level = GetSubjectLevelBySubjectNumber(info, subject);
		float now_exp = GetSubjectExp(info, subject) + exp;
		uint level_up_count = 0;

		// For example, level 2 holding 30 gains 150, giving 180. Level 2 needs 100, which leaves
		// 80 at level 3. Level 3 needs 150, so the loop stops with level 3, exp 80 and a return
		// value of 1.
		while(level < MAX_LEVEL && now_exp >= GetNextExp(level))
		{
			now_exp -= GetNextExp(level);
			level++;
			level_up_count++;
		}
		//最大レベルでは経験値をためない
		if(level >= MAX_LEVEL)
		{
			// Leftover experience is dropped at the cap, so a maxed subject always stores 0.
			now_exp = 0.0f;
		}

		SetSubjectLevel(ref info, subject, level);
		SetSubjectExp(ref info, subject, now_exp);
		return level_up_count;
	}

	//革命できるキャラクターのIDを返す（できなければ0）
	//分岐するキャラクターは、next_character_subject_2 の科目で革命すると next_id_2、
	//それ以外（next_character_subject_1 の科目など）は next_id_1 になる
	public static uint CanRevolution(CharacterInfo info, uint subject_level, uint subject)
	{
		// A zero next_id_1 means there is no further form. The level test uses the subject level
		// the caller passes in.
		if(info.next_id_1 == 0 || subject_level < info.next_revolution_level)
		{
			return 0;
		}
		// Only branching characters can give next_id_2, and only for the subject equal to
		// next_character_subject_2.
		if(info.is_branch != 0 && subject == info.next_character_subject_2)
		{
			return info.next_id_2;
		}
		return info.next_id_1;
	}

	//革命する（キャラクターのマスター情報とスキルが変わる）
	public static void Revolution(ref CharacterInfo info, uint character_id)
	{
		// Only master fields are overwritten, so subject levels and experience carry over to the
		// new character.
		SetMasterToCharacterInfo(ref info, CharacterMaster.GetCharacterMasterById(character_id));
	}

	//科目レベルで開放される難易度（GameDefine.QUIZ_SELECT_CONDITION）
	public static uint GetDifficultLevel(uint level)
	{
		// Thresholds are checked from highest down, so level 10 gives NORMAL_4_HARD_2 and level 1
		// gives START.
		if(level >= 13) return (uint)GameDefine.QUIZ_SELECT_CONDITION.HARD_4;
		if(level >= 9) return (uint)GameDefine.QUIZ_SELECT_CONDITION.NORMAL_4_HARD_2;
		if(level >= 4) return (uint)GameDefine.QUIZ_SELECT_CONDITION.NORMAL_2;
		if(level >= 2) return (uint)GameDefine.QUIZ_SELECT_CONDITION.EASY_4;
		return (uint)GameDefine.QUIZ_SELECT_CONDITION.START;
	}
}
