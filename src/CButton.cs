/*
 * Runs a button built from tagged child objects: an Off sprite shown at rest, an On sprite for the
 * pressed state and an optional text. Awake collects them and starts a looping pulse scale. The
 * touch checks run once per frame against Common2D.GetTouchObjectName, share is_focus, and show a
 * press either by hiding the Off sprite or by swapping the On and Off objects. Move, fade and text
 * calls apply to every part, the text only when it exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CButton : MonoBehaviour {

	//ボタンのリソースへの参照
	private GameObject gObjOnObject;
	private GameObject gObjOffObject;
	private GameObject gObjTextObject;

	//ボタンに焦点が当たっているか
	private bool is_focus;

	//文字列付きのボタンか
	private bool is_exist_text;

	//Awakeメソッド
	public void Awake()
	{

		//フォーカスの初期化
		is_focus = false;

		is_exist_text		= false;

		//子オブジェクトを取得
		List<Transform> child	= Common2D.GetChild( this.gameObject );

		//タグで子オブジェクトを検索
		foreach( Transform c in child )
		{
			// Tags decide each child's role; untagged children are ignored and a later child with
			// the same tag replaces an earlier one. The On and Off children must exist, because
			// touch, move and fade calls use them without null checks.
			if( c.gameObject.tag == "OnButton" )
			{
				//On状態のボタンのゲームオブジェクトの取得

				gObjOnObject	= c.gameObject;

				continue;

			}
			else if( c.gameObject.tag == "OffButton" )
			{
				//Off状態のボタンのゲームオブジェクトの取得

				gObjOffObject	= c.gameObject;

				continue;
			}
			else if( c.gameObject.tag == "ButtonInText" )
			{
				//ボタン内テキストの取得

				is_exist_text	= true;

				gObjTextObject	= c.gameObject;

				continue;
			}

		}

		//アニメーション初期化
		SetAnimation();


	}

	public void Start()
	{

	}

	public void Update()
	{

	}

	//非アクティブになった際に呼ばれます。
	public void OnDisable()
	{
		// Resetting focus and re-showing the Off sprite makes the button look unpressed whenever
		// it is reactivated.
		is_focus		= false;

		//ボタンを押下したように見せるメソッド
		gObjOffObject.GetComponent<SpriteRenderer>().enabled	= true;
	}

	//押下時
	public bool OnTouchEvent()
	{

		//タッチしたオブジェクトが自身のオブジェクトか
		if( Input.GetMouseButton( 0 ) )
		{

			//このボタンが押下された
			if( gObjOffObject.name == Common2D.GetTouchObjectName() && !is_focus )
			{

				// Reached only on the frame a held touch first lands on the Off object without
				// focus; while the hold stays there afterwards neither branch matches and false is
				// returned, so a hold reports true once.
				is_focus		= true;

				//ボタンを押下したように見せるメソッド
				gObjOffObject.GetComponent<SpriteRenderer>().enabled	= false;

				return true;
			}
			else if( gObjOffObject.name != Common2D.GetTouchObjectName() )
			{
				// Moving the touch off the button clears focus and restores the unpressed look.
				is_focus		= false;
				
				//ボタンを押下したように見せるメソッド
				gObjOffObject.GetComponent<SpriteRenderer>().enabled	= true;

				return false;
			}


		}

		return false;
	}

	//押下時
	public bool OnTouchEvent2()
	{
		
		//タッチしたオブジェクトが自身のオブジェクトか
		if( Input.GetMouseButtonUp( 0 ) )
		{
			
			//このボタンが押下された
			if( gObjOffObject.name == Common2D.GetTouchObjectName() && !is_focus )
			{
				
				//ボタンを押下したように見せるメソッド
				On();
				
				// On() has already set focus and shown the On object; a release anywhere else goes
				// through Off() and returns false.
				return true;
			}
			else if( gObjOffObject.name != Common2D.GetTouchObjectName() )
			{
				
				//ボタンを押下したように見せるメソッド
				Off();

				return false;
			}
			
			
		}
		
		return false;
	}

	//On状態のボタンから指を離す
	//タップ判定で利用する
	public bool OnMouseButtonUp()
	{

		//タッチしたオブジェクトが自身のオブジェクトか
		if( Input.GetMouseButtonUp( 0 ) )
		{

			// Compares against the On object's name, while IsOffButtonUp below checks the Off
			// object; both set focus and return true only on the release frame.
			if( gObjOnObject.name == Common2D.GetTouchObjectName() )
			{
				is_focus		= true;
				return true;
			}
		}

		return false;


	}

	//On状態のボタンから指を離す判定
	//タップ判定で利用する
	public bool IsOffButtonUp()
	{
		
		//タッチしたオブジェクトが自身のオブジェクトか
		if( Input.GetMouseButtonUp( 0 ) )
		{
			
			if( gObjOffObject.name == Common2D.GetTouchObjectName() )
			{
				is_focus		= true;
				return true;
			}
		}
		
		return false;
		
		
	}

	//XPositionを設定する
	public void SetPositionX( float pos_x )
	{
		// Each part's tween is stopped before its position is set, so a MovePositionX still in
		// progress doesn't pull it back.
		iTween.Stop( gObjOnObject );

		Common2D.SetPositionX( gObjOnObject , pos_x );

		iTween.Stop( gObjOffObject );

		Common2D.SetPositionX( gObjOffObject , pos_x );

		if( is_exist_text )
		{
			iTween.Stop( gObjTextObject );

			Common2D.SetPositionX( gObjTextObject , pos_x );
		}

	}

	//XPositionを移動する
	public void MovePositionX( float pos_x , float time )
	{

		iTween.MoveTo(
			gObjOffObject,
			iTween.Hash(
				"x" , pos_x
				, "time" , time
				, "easetype" , iTween.EaseType.easeOutCirc
				)
			);

		iTween.MoveTo(
			gObjOnObject,
			iTween.Hash(
				"x" , pos_x
				, "time" , time
				, "easetype" , iTween.EaseType.easeOutCirc
				)
			);

		if( is_exist_text )
		{
			iTween.MoveTo(
				gObjTextObject,
				iTween.Hash(
					"x" , pos_x
					, "time" , time
					, "easetype" , iTween.EaseType.easeOutCirc
					)
				);
		}
	}

	//アルファ値の設定
	public void SetAlpha( float alpha )
	{
		Common2D.SetChildMeterialAlpha( this.gameObject , alpha );
	}

	//アルファ値をいじる
	public void MoveColorAlpha( float alpha , float time )
	{
		iTween.FadeTo(
			gObjOffObject,
			iTween.Hash(
				"alpha" , alpha
				, "time" , time
				, "easetype" , iTween.EaseType.easeOutCirc
				)
			);

		iTween.FadeTo(
			gObjOnObject,
			iTween.Hash(
				"alpha" , alpha
				, "time" , time
				, "easetype" , iTween.EaseType.easeOutCirc
				)
			);
		
		if( is_exist_text )
		{
			iTween.FadeTo(
				gObjTextObject,
				iTween.Hash(
					"alpha" , alpha
					, "time" , time
					, "easetype" , iTween.EaseType.easeOutCirc
					)
				);
		}
	}

	//is_focusの取得
	public bool IsFocus()
	{
		return is_focus;
	}

	//OffButtonの表示
	public void Off()
	{
		is_focus		= false;

		gObjOffObject.SetActive( true );
		gObjOnObject.SetActive( false );

	}

	//OnButtonの表示
	public void On()
	{
		is_focus		= true;

		gObjOffObject.SetActive( false );
		gObjOnObject.SetActive( true );

	}

	//色情報の変更
	public void SetColorOffButton( Color color )
	{
		gObjOffObject.renderer.material.color = color;
	}

	//色情報の変更
	public void SetColorOnButton( Color color )
	{
		gObjOnObject.renderer.material.color = color;
	}

	//アニメーションをいじる
	public void SetAnimation()
	{
		// Pulses the whole button between its starting scale and 1.025, one second each way, until
		// the tween is stopped.
		iTween.ScaleTo(
			this.gameObject,
			iTween.Hash(
				"x" , 1.025f
				,"y" , 1.025f
				, "time" , 1.0f
				, "easetype" , iTween.EaseType.linear
				, "looptype" , iTween.LoopType.pingPong
				)
			);

	}

	//ボタンタイトル呼び出し
	public void SetText( string text )
	{
		if( is_exist_text )
		{
			gObjTextObject.GetComponent<TextMesh>().text		= text;
		}

	}

	//Enable設定
	public void SetEnable( bool enable )
	{
		this.gameObject.SetActive( enable );
	}

	//ボタンの表示
	public void SetDispEnable( bool enable )
	{
		gObjOffObject.renderer.enabled			= enable;
		gObjOnObject.renderer.enabled			= enable;
	}

	//Offボタンの名前を取得
	public string GetOffButtonName()
	{
		return this.gObjOffObject.name;
	}

	//Onボタンの名前を取得
	public string GetOnButtonName()
	{
		return this.gObjOnObject.name;
	}

	//Offボタンにコンポーネントを付与する
	public void AddColliderComponent()
	{
		// Adds the collider only when none exists, so repeated SetEnableStatus calls don't stack
		// colliders.
		if( gObjOffObject.GetComponent<BoxCollider2D>() == null )
		{
			gObjOffObject.AddComponent<BoxCollider2D>();
		}
	}

	//Offボタンにコンポーネントを消去する
	public void DestroyColliderComponent()
	{
		if( gObjOffObject.GetComponent<BoxCollider2D>() != null )
		{
			UnityEngine.Object.Destroy( gObjOffObject.GetComponent<BoxCollider2D>() );
		}
	}

	//ボタンを無効にしたときに使うメソッド
	//disableの色を設定する
	public void SetDisableStatus()
	{
		// Works out to 40/255, about 0.157, a dark gray applied to the Off object.
		float c		= ( 255.0f / 255.0f ) * ( 40.0f / 255.0f );
		SetColorOffButton( new Color( c , c , c , 1.0f ) );

		DestroyColliderComponent();
	}

	//ボタンを有効にしたときに使うメソッド
	//ボタンを作る
	public void SetEnableStatus()
	{
		SetColorOffButton( Color.white );

		AddColliderComponent();
	}

}
