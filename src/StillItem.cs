using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the sprites a gallery item reveals and where they are shown; both are set in the
/// Inspector.
/// </summary>
public class StillItem : MonoBehaviour
{
	[SerializeField]
	private List<Sprite> stillList;

	[SerializeField]
	private GameObject stillTarget;

	public List<Sprite> StillList
	{
		get
		{
			return this.stillList;
		}
	}

	public GameObject StillTarget
	{
		get
		{
			return this.stillTarget;
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Kept empty; GalleryItem forwards this item's taps to the controller.
	/// </summary>
	void OnTouchUp()
	{
	}
}
