/*
 * Wraps an assigned GameObject (gObj) with helpers that set or offset its local position, scale
 * and rotation, plus an enable flag mirrored onto the object's active state. The Move methods take
 * a frame count and advance one step per call, so a caller invokes them once per frame to approach
 * a target. gObj must be assigned before any method runs.
 */
using UnityEngine;
using System.Collections.Generic;
using CallBackFunc = System.Action<System.Collections.Generic.Dictionary<Data.Key,System.Collections.Generic.List<System.Object>>>;

public class NObject : MonoBehaviour
{
	//**************************************************************
	// public
	//**************************************************************
	//--------------------------------------------------------------
	// about ingame object:
	//--------------------------------------------------------------
	public GameObject gObj = null;
	public bool active = false;

	public GameObject GetGameObject()
	{
		return gObj;
	}
	public virtual void SetEnable(bool enable)
	{
		active = enable;
		gObj.SetActive(enable);
	}
	public bool IsEnable()
	{
		return active;
	}
	public void SetPosition(Vector3 pos)
	{
		gObj.transform.localPosition = pos;
	}
	public Vector3 GetPosition()
	{
		return gObj.transform.localPosition;
	}
	public void SetPositionX(float pos_x)
	{
		Vector3 pos = gObj.transform.localPosition;
		pos.x = pos_x;
		gObj.transform.localPosition = pos;
	}
	public void AddPositionX(float pos_x)
	{
		Vector3 pos = gObj.transform.localPosition;
		pos.x += pos_x;
		gObj.transform.localPosition = pos;
	}
	public void SetPositionY(float pos_y)
	{
		Vector3 pos = gObj.transform.localPosition;
		pos.y = pos_y;
		gObj.transform.localPosition = pos;
	}
	public void AddPositionY(float pos_y)
	{
		Vector3 pos = gObj.transform.localPosition;
		pos.y += pos_y;
		gObj.transform.localPosition = pos;
	}
	public void SetPositionZ(float pos_z)
	{
		Vector3 pos = gObj.transform.localPosition;
		pos.z = pos_z;
		gObj.transform.localPosition = pos;
	}
	public void AddPositionZ(float pos_z)
	{
		Vector3 pos = gObj.transform.localPosition;
		pos.z += pos_z;
		gObj.transform.localPosition = pos;
	}
	public void SetScale(Vector3 scale)
	{
		gObj.transform.localScale = scale;
	}
	public Vector3 GetScale()
	{
		return gObj.transform.localScale;
	}
	/// <summary>
	/// Each call covers 1/frame of the remaining gap, so motion slows near the target: from x 0
	/// toward 10 with frame 4, calls give 2.5, 4.375, then 5.78. A frame of 0 gives an infinite or
	/// NaN step.
	/// </summary>
	public void MovePosition(Vector3 pos, uint frame)
	{
		Vector3 now = gObj.transform.localPosition;
		now.x += (pos.x - now.x) / frame;
		now.y += (pos.y - now.y) / frame;
		now.z += (pos.z - now.z) / frame;
		gObj.transform.localPosition = now;
	}
	/// <summary>
	/// Uses the same easing as MovePosition but on x only; both branches compute the same signed
	/// step.
	/// </summary>
	public void MovePositionX(float pos_x, uint frame)
	{
		Vector3 pos = gObj.transform.localPosition;
		if(pos.x > pos_x)
		{
			pos.x -= (pos.x - pos_x) / frame;
		}
		else
		{
			pos.x += (pos_x - pos.x) / frame;
		}
		gObj.transform.localPosition = pos;
	}
	public void MoveScale(Vector3 scale, uint frame)
	{
		Vector3 now = gObj.transform.localScale;
		if(now.x > scale.x)
		{
			now.x -= (now.x - scale.x) / frame;
		}
		else
		{
			now.x += (scale.x - now.x) / frame;
		}
		if(now.y > scale.y)
		{
			now.y -= (now.y - scale.y) / frame;
		}
		else
		{
			now.y += (scale.y - now.y) / frame;
		}
		gObj.transform.localScale = now;
	}
	/// <summary>
	/// Unlike MoveScale, the step here is a fixed width / frame rather than a share of the gap:
	/// width 2 with frame 4 moves x by 0.5 on each call.
	/// </summary>
	public void MoveScaleW(float width, uint frame)
	{
		Vector3 now = gObj.transform.localScale;
		float work = width / frame;
		if(now.x > width)
		{
			now.x -= work;
		}
		else
		{
			now.x += work;
		}
		gObj.transform.localScale = now;
	}
	public void MoveScaleH(float height, uint frame)
	{
		Vector3 now = gObj.transform.localScale;
		float work = height / frame;
		if(now.y > height)
		{
			now.y -= work;
		}
		else
		{
			now.y += work;
		}
		gObj.transform.localScale = now;
	}
	/// <summary>
	/// Eases the raw z component of the quaternion toward rot; rot is compared with that component
	/// directly, not with an angle in degrees.
	/// </summary>
	public void MoveRotateZ(float rot, uint frame)
	{
		Quaternion now = gObj.transform.localRotation;
		now.z += (rot - now.z) / frame;
		gObj.transform.localRotation = now;
	}
}
