/*
 * Moves this object along the iTween path named MovePath for 7 seconds while the particle target
 * follows its position every frame. When the path ends, iTween calls OnComplete, which starts a
 * coroutine that waits 3 more seconds and then sends FairyAnimationEnd to the object tagged
 * GameController, with no error if that object has no receiver.
 */
using UnityEngine;
using System.Collections;

public class FairyPath : MonoBehaviour {
	[SerializeField]
	private GameObject currentSceneObjects;
	[SerializeField]
	private GameObject particleTarget;

	private GameObject controller;

	// Use this for initialization
	void Awake () {
        controller = GameObject.FindWithTag("GameController");
	}
	
    void Start()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("MovePath"), "time", 7.0f, "easetype",
            iTween.EaseType.easeInSine, "oncomplete", "OnComplete", "oncompletetarget", this.gameObject));
    }

    // Update is called once per frame
    void Update () {
        particleTarget.transform.position = gameObject.transform.position; 
	}

    void OnGUI()
    {
    }

    void OnComplete()
    {
        StartCoroutine("TransitionWait");
    }

    IEnumerator TransitionWait()
    {
        yield return new WaitForSeconds(3.0f);
        controller.SendMessage("FairyAnimationEnd", null, SendMessageOptions.DontRequireReceiver);
    }
}
