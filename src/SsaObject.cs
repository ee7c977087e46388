/*
 * Controls the SsSprite animation and MeshRenderer on this GameObject, fetching each component on
 * every call. Drawing and animation can be toggled together or separately. ActionFinished, which
 * RegAnimationFinished assigns as the sprite's AnimationFinished handler, disables the sprite,
 * rewinds it to frame 0 and hides the mesh.
 */
using UnityEngine;
using System.Collections.Generic;
using CallBackFunc = System.Action<System.Collections.Generic.Dictionary<Data.Key,System.Collections.Generic.List<System.Object>>>;
using UnityEngine.SS;

public class SsaObject : MonoBehaviour
{
	public SsaObject(string gameObjectname)
	{
	}
	//**************************************************************
	// public:
	//**************************************************************
	public bool IsAnimationFinished()
	{
		return gameObject.GetComponent<SsSprite>().IsAnimationFinished();
	}

	public void SetAnimationFrame(float frame)
	{
		gameObject.GetComponent<SsSprite>().AnimFrame = frame;
	}
	public float GetAnimationFrame()
	{
		return gameObject.GetComponent<SsSprite>().AnimFrame;
	}
	public void SetEnable(bool enable)
	{
		// Toggles drawing and animation together; SetMeshEnable and SetAnimationEnable each change
		// only one of them.
		gameObject.GetComponent<MeshRenderer>().renderer.enabled = enable;
		gameObject.GetComponent<SsSprite>().enabled = enable;
	}

	public void SetMeshEnable(bool enable)
	{
		gameObject.GetComponent<MeshRenderer>().renderer.enabled = enable;
	}
	
	public void SetAnimationEnable(bool enable)
	{
		gameObject.GetComponent<SsSprite>().enabled = enable;
	}
	
	public void SetEndFrame(float end_frame)
	{
		gameObject.GetComponent<SsSprite>().EndFrame = end_frame;
	}
	public void SetPlayAtStart(bool enable)
	{
		gameObject.GetComponent<SsSprite>().Play();
	}
	public void SetStartAnimeFrame(int frame)
	{
	}
	public void Play()
	{
		gameObject.GetComponent<SsSprite>().Play();
	}
	public void Pause()
	{
		gameObject.GetComponent<SsSprite>().Pause();
	}

	//アニメーションを再生したあと止まっていた時は大丈夫だが
	//アニメーションを再生したあと消えちゃう時があるので
	//初期化の時は念のため消しておく
	public void InitAnimationAndEnable()
	{
		// Only hides the mesh; the sprite's enabled state and frame are left unchanged.
		gameObject.GetComponent<MeshRenderer>().renderer.enabled = false;
	}
	
	public void ActionFinished(SsSprite sprite)
	{
		gameObject.GetComponent<SsSprite>().enabled = false;
		gameObject.GetComponent<SsSprite>().AnimFrame = 0f;
		gameObject.GetComponent<MeshRenderer>().renderer.enabled = false;
	}

	
	private void RegAnimationFinished()
	{
		gameObject.GetComponent<SsSprite>().AnimationFinished = ActionFinished;
	}

	/// <summary>
	/// Eases localScale x and y toward scale by 1/frame of the gap per call, leaving z unchanged:
	/// from 1 toward 2 with frame 2, calls give 1.5, then 1.75.
	/// </summary>
	public void MoveScale(Vector3 scale, uint frame)
	{
		Vector3 now = transform.localScale;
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
		transform.localScale = now;
	}
	public void SetPositionZ(float pos_z)
	{
		Vector3 pos = gameObject.transform.localPosition;
		pos.z = pos_z;
		gameObject.transform.localPosition = pos;
		
	}
}
