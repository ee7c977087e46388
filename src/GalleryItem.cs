/*
 * Forwards a touch release on this item's collider to the object tagged GameController as an
 * ItemTouchUp message, sending the attached StillItem when there is one and this component
 * otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class GalleryItem : MonoBehaviour
{
	//--------------------------------------------------------------
	// private:
	//--------------------------------------------------------------
	GameObject controller = null;
	StillItem stillItem = null;

	//--------------------------------------------------------------
	// Awake:
	//--------------------------------------------------------------
	void Awake()
	{
		controller = GameObject.FindGameObjectWithTag("GameController");
		stillItem = GetComponent<StillItem>();
	}

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// The receiver is optional, so a controller without an ItemTouchUp handler ignores the
	/// message, but Awake must have found the tagged controller.
	/// </summary>
	void OnTouchUp(TouchData2D touchData)
	{
		if(stillItem == null)
		{
			controller.SendMessage("ItemTouchUp", this, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			controller.SendMessage("ItemTouchUp", stillItem, SendMessageOptions.DontRequireReceiver);
		}
	}
}
