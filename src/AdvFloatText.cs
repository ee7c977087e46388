/*
 * Fades a 3D text in from full transparency on start, and on request slides it to a set position
 * while fading it to a target alpha, destroying it once that fade completes.
 */
using UnityEngine;

[RequireComponent(typeof(TextObject3D))]
public class AdvFloatText : MonoBehaviour
{
	[SerializeField]
	public Vector2 moveTo;
	[SerializeField]
	private float fadeTo;
	[SerializeField]
	private float fadeTime;

	[SerializeField]
	private float fadeTimeFirst;
   
	private TextObject3D text;
	/// <summary>
	/// Awake()
	/// </summary>
	void Awake()
	{
		// Setting alpha to 0 in Awake, before the first frame, keeps the text from showing at full
		// alpha before the Start tween begins.
		gameObject.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	}
	/// <summary>
	/// Start()
	/// </summary>
	void Start()
	{
		text = GetComponent<TextObject3D>();
		
		iTween.FadeTo(gameObject, iTween.Hash("alpha",1.0f, "time",fadeTimeFirst, "easetype", iTween.EaseType.easeOutCirc));
	}

	/// <summary>
	/// Update()
	/// </summary>
	void Update()
	{
	}
	
	
	
	public void FadeOut()
	{
		// Does nothing unless the text reports full display; text is assigned in Start, so this
		// must not run before Start has.
		if(text.IsFullDisp()){
			iTween.MoveTo(gameObject, iTween.Hash("x", moveTo.x, "y", moveTo.y, "easetype", iTween.EaseType.easeOutCirc));
			iTween.FadeTo(gameObject, iTween.Hash("alpha",fadeTo, "time",fadeTime, "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "SelfDestroy", "oncompletetarget", gameObject));
		}
	}
	
	public void SelfDestroy(){
		Destroy(gameObject);
	}

	
}
