using UnityEngine;

/// <summary>
/// Bobs the object up and down by a quarter unit forever, using iTween ping-pong looping.
/// </summary>
public class Fairy : SpriteObject
{
	Transform initPos;
	public float animationTime;
	
	// Use this for initialization
	void Awake ()
	{
		// This stores the Transform reference itself, not a copy, so later reads see the current
		// position.
		initPos = transform;
	}

	void Start()
	{
		iTween.MoveTo 
			(
				gameObject,
				iTween.Hash(
					"y", initPos.position.y - 0.25f,
					"time", animationTime,
					"easetype", iTween.EaseType.easeOutSine,
					"looptype", iTween.LoopType.pingPong
				)
			);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
