using UnityEngine;

public class BustUpAnchor : MonoBehaviour{



	//バストアップキャラアンカー
	[SerializeField] private GameObject textAnchor;
	//バストアップ位置
	[SerializeField] private Transform bustupTrans;

	// Use this for initialization
	void Start (){
	
	}

	// Update is called once per frame
	void Update (){
	
	}

	//バストアップが入ってくる
	private void ChangeBustUp( GameObject bustup ){

		// Snaps to the start point, then slides on x only to this anchor's x. When done, iTween
		// calls SendTextAnchor by name, so renaming it breaks the chain.
		bustup.transform.position = bustupTrans.position;

		//移動＆方向転換
		iTween.MoveTo( bustup, iTween.Hash( 
			"x",base.transform.position.x,
			"time",2.5f,
			"easetype" , iTween.EaseType.easeOutCirc,
			"oncomplete" , "SendTextAnchor",
			"oncompletetarget" , base.gameObject
			));

	}

	//テキストアンカーにメッセージを投げる
	private void SendTextAnchor(){

		textAnchor.SendMessage("ChangeText", null, SendMessageOptions.DontRequireReceiver );

	}

}
