/*
 * Makes an arrow bob upward in a loop. On each touch release it tells the GameController-tagged
 * object its direction through OnArrowTouchUp, then turns itself 180 degrees.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider2D))]
public class ScrollArrow : MonoBehaviour
{
	//******************************************************************
	// private:
	//******************************************************************
	GameObject controller = null;
	/// <summary>
	/// Starts true. The value sent is the state before the flip, so successive touches send true,
	/// false, true and so on.
	/// </summary>
	bool isDown = true;

	//******************************************************************
	// Awake: 
	//******************************************************************
	void Awake()
	{
		controller = GameObject.FindGameObjectWithTag("GameController");
	}

	// Use this for initialization
	void Start ()
	{
		iTween.MoveTo 
			(
				gameObject,
				iTween.Hash(
					"y", transform.position.y + 0.2f,
					"time", 0.75f,
					"looptype", iTween.LoopType.loop
				)
			);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	//**************************************************************
	// メッセージ
	//**************************************************************
	static readonly string FuncOnTouchScrollArrow = "OnArrowTouchUp";
	void OnTouchUp()
	{
		// ゲームコントローラーに自分が押されたことを報告
		controller.SendMessage(FuncOnTouchScrollArrow, isDown, SendMessageOptions.DontRequireReceiver);
		// 回転
		iTween.RotateTo 
			(
				gameObject,
				iTween.Hash 
				(
					"z", isDown ? 180.0f : 0.0f,
					"time", 0.1f
				)
			);
		
		isDown = !isDown;
	}
}
