/*
 * Holds the outcome of one quiz: a score plus flags for perfect, full success, no skill used and
 * success, each exposed through a matching read-write property.
 */
using UnityEngine;

public class QuizResultInfo
{
	public float point;						// 得点
	public bool is_perfect;					// 満点か
	public bool is_full_success;			// フル成功か
	public bool is_unused_skill;			// スキル未使用か
	public bool is_success;

	/// <summary>
	/// A new result starts at score 0 with every flag false.
	/// </summary>
	public QuizResultInfo()
	{
		point = 0.0f;
		is_perfect = false;
		is_full_success = false;			// フル成功か
		is_unused_skill = false;			// スキル未使用か
		is_success = false;
	}

	public float Point
	{
		get{ return point; }
		set{ point = value; }
	}
	public bool IsPerfect
	{
		get{ return is_perfect; }
		set{ is_perfect = value; }
	}
	public bool IsFullSuccess
	{
		get{ return is_full_success; }
		set{ is_full_success = value; }
	}
	public bool IsUnusedSkill
	{
		get{ return is_unused_skill; }
		set{ is_unused_skill = value; }
	}
	public bool IsSuccess
	{
		get{ return is_success; }
		set{ is_success = value; }
	}
}
