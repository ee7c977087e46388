/*
 * Animates a character bust-up and its overlays. Awake finds the parts by child name, attaches a
 * CharacterFaceController to the Faces object, and prepares the breathing tween sets, timing
 * tables and emotion icon sprites. Update calls ScaleTo each frame with the set chosen by
 * param_index, which BreathChange flips as each tween completes. The skill effect needs three
 * calls in order: InitSkillEffect makes four face clones, UpdateSkillEffect reveals and tweens
 * them by elapsed time, and HideSkillEffect destroys them.
 */
using UnityEngine;
using System.Collections;

public class Character : ExtentionMonoBehaviour
{
	/// <summary>
	/// bu:バスト/emo:エモーション/icon:アイコン
	/// 追加したいエモーションアイコンがあったら
	/// Enumの下部及びEnumListenerのLoadEmotionIconにお好きなアイコン名でエモーションを足して貰えれば追加できます
    /// Resourcesフォルダ　＞　_Textures　＞　EmoIcon　＞　アイコン
	/// </summary>
	#region Embedded Types

	private const uint CHARA_FACE_NUM		= 3;

	enum CHARACTER_FACE_ID : uint
	{
		NONE					= 0,	//表情なし
		LAUGH,					//笑顔
		CRY,					//消去法で泣き顔
		NUM
	}

	#endregion
	
	/// <summary>
	/// Sizes gObjCharaClone; UpdateSkillEffect indexes effect_start_frame_tbl by clone index, so
	/// that table needs at least this many entries.
	/// </summary>
	const int MaxSkillImageCount = 4;


	private GameObject		gObjBustup;
	private GameObject		gObjFaces;
	private GameObject		gObjEmotionIcon;
	private GameObject[]	gObjCharaClone;
	private GameObject		gObjCharaEye;
	



	//エモーションアイコン画像の参照
	private Sprite[,]		spEmotionIcon;

	//キャラ表情参照コンポーネント
	private CharacterFaceController faceController;


	//キャラ従来アニメーションパラメータ配列
	private Hashtable[]		breath_param;



	//===================================
	//フレーム管理ーアニメーション用
	//===================================
	//表情変化時間
	private float			emotion_icon_crt_frame;
	//特殊演出時間
	private float			effect_crt_frame;

	//前回のキャラ表情
	private uint			crtFaceId;
	//前回のキャラエモーションアイコンIndex
	private uint			crt_emo_icon_id;

	//===================================
	//キャラ位置
	//===================================
	private Vector3			m_pos;

	//===================================
	//特殊演出開始フレーム配列
	//===================================
	private float[]			effect_start_frame_tbl;

	//===================================
	//演出開始フレーム配列
	//===================================
	private float[]			emo_icon_frame_tbl;


	private uint			param_index;

	//===================================
	//初期化
	//===================================
	public void Awake()
	{

		//キャラ位置取得
		m_pos		= gameObject.transform.localPosition;

		//ゲーム中に使いそうなキャラパーツのオブジェクト取得
		gObjBustup			= this.gameObject.transform.FindChild ("BUSTUP(Clone)").gameObject;
		// Parts are found by exact child name; if one is missing, FindChild returns null and the
		// .gameObject access throws.
		gObjFaces			= gObjBustup.transform.FindChild ("Faces").gameObject;
		gObjEmotionIcon		= gObjBustup.transform.FindChild ("emo_icon").gameObject;

		//瞬きアニメーションに使うGameObject
		gObjCharaEye		= gObjBustup.transform.FindChild ("eye").gameObject;




		//表情コンポーネントの付与
		faceController				= gObjFaces.AddComponent<CharacterFaceController> ();

		//スキルで使うキャラ画像の付与
		gObjCharaClone		= new GameObject[MaxSkillImageCount];


		//キャラ従来よりあるアニメーション
		breath_param		= new Hashtable[2];

		//アニメーション初期化
		param_index			= 0;

		// Must run before the first Update, which passes breath_param[param_index] to iTween.
		SetBreathParam ();

		//数値の初期化
		InitAnimationStatus();

		//エモーションアイコンの読み込み
		LoadEmotionIcon();

		//チップ（スプライト）の読み込み
		LoadSprite();

	}

	//===================================
	//従来のキャラアニメーション初期化
	//===================================
	private void SetBreathParam()
	{

		//象パヲメータ
		breath_param[ 0 ]	= new Hashtable();
		breath_param[ 1 ]	= new Hashtable();
		
		breath_param[ 0 ].Add( "x" , 1.035f );
		breath_param[ 0 ].Add( "y" , 1.022f );
		breath_param[ 0 ].Add( "time" , 2.0f );
		breath_param[ 0 ].Add( "easetype" , iTween.EaseType.easeOutSine );
		// iTween calls BreathChange on this object when each phase ends, flipping param_index so
		// the next Update uses the other set: swell to 1.035 by 1.022 over 2 s, then return to 1
		// over 1.5 s.
		breath_param[ 0 ].Add( "oncomplete" , "BreathChange" );
		breath_param[ 0 ].Add( "oncompletetarget" , this.gameObject );
		
		breath_param[ 1 ].Add( "x" , 1.0f );
		breath_param[ 1 ].Add( "y" , 1.0f );
		breath_param[ 1 ].Add( "time" , 1.5f );
		breath_param[ 1 ].Add( "easetype" , iTween.EaseType.easeOutSine );
		breath_param[ 1 ].Add( "oncomplete" , "BreathChange" );
		breath_param[ 1 ].Add( "oncompletetarget" , this.gameObject );

	}

	//===================================
	//Update処理
	//===================================
	public void Update()
	{
		//キャラ待機演出
		BreathAnimation();
	}

	//===================================
	//画像読み込み
	//===================================
	public void LoadSprite()
	{

	}

	//目ぱちくりを表示するかどうかを設定する
	public void SetEyeAnimationEnable( bool enable )
	{
		gObjCharaEye.SetActive( enable );
	}

	//===================================
	//フレーム計算
	//===================================
	public void InitAnimationStatus()
	{

		//特殊演出用
		effect_start_frame_tbl	= new float[ ] 
		{ 
			0.4f 
				, 0.8f 
				, 1.2f 
				, 1.6f 
		};

		effect_crt_frame	= 0.0f;
	
		//エモーション演出用
		emo_icon_frame_tbl	= new float[ ]
		{
			0.00f,
			0.25f
		};
		
		emotion_icon_crt_frame	= 0.0f;
	}



	//===================================
	//キャラ動作アニメーション
	//===================================

 	/// <summary>
 	/// 表情を変更する
 	/// </summary>
	/// <param name="is_none"></param>
	/// <param name="id"></param>
	public void ChangeFace(bool is_none, int id){

		 faceController.ChangeFace(is_none, id);

	}
	
	//待機アニメーション
	public void BreathAnimation()
	{
		iTween.ScaleTo( 
				this.gameObject, 
				breath_param[ param_index ] );
	}

	//スケールのセット
	public void BreathChange()
	{

		switch( param_index )
		{


			case 0:

				param_index		= 1;

				break;

			case 1:

				param_index		= 0;

				break;

		}

	}

	//笑顔アニメーション
	public void LaughAnimation()
	{
		// Bounces 0.15 below the stored position and back every 0.1 s with no end; InitPosition
		// stops it.
		iTween.MoveTo( this.gameObject, iTween.Hash( 
					"y",m_pos.y - 0.15f,
				  	"time" , 0.1f,
				  	"easetype" , iTween.EaseType.easeInCubic,
			  		"looptype" , iTween.LoopType.pingPong
		  			));

	}
	
	//泣き顔アニメーション
	public void CryAnimation()
	{
		iTween.MoveTo( this.gameObject, iTween.Hash( "x",m_pos.x + 0.15f,
					"y",m_pos.y - 0.15f,
				  	"time" , 0.5f,
				  	"easetype" , iTween.EaseType.easeOutBounce
		  			));
	}

	//座標位置をアニメーションなしで中心に戻す
	//シーン切り替えで使う
	public void InitPosition()
	{
		gameObject.transform.localPosition	= m_pos;
		// Snaps to the position cached in Awake, then stops every tween on this object, breathing
		// included.
		iTween.Stop( gameObject );
	}

	//===================================
	//特殊演出
	//===================================
	//初期化(スキルクリック時)
	public void InitSkillEffect()
	{

		int i;

		//カウンタ初期化
		effect_crt_frame	= 0.0f;

		//デフォルトモーションを止める
		Destroy (  gameObject.GetComponent<iTween>() );

		// Each clone copies face 0 (the default id), sits at that face's world position moved 0.25
		// lower on z, and starts hidden.
		for( i = 0 ; i < gObjCharaClone.Length ; i++ )
		{

			//キャラ参照を取得
			gObjCharaClone[ i ]	= (GameObject)Instantiate( faceController.GetFaceObjectByFaceId() );
			
			//位置設定
			Vector3 pos			= faceController.GetFaceObjectTransform().position;
			
			pos.z				-= 0.25f;

			gObjCharaClone[ i ].transform.position	= pos;
			
			//透明に設定
			gObjCharaClone[ i ].GetComponent<SpriteRenderer>().enabled = false;

		}


	}

	//更新(スキルクリック時)
	public void UpdateSkillEffect()
	{

		int i;

		for( i = 0 ; i < gObjCharaClone.Length ; i++ )
		{

			// Clone i becomes visible once the counter reaches 0.4 × (i + 1) s, giving 0.4, 0.8,
			// 1.2 and 1.6 s; the grow and fade tweens are issued again on every call after that.
			if( effect_start_frame_tbl[ i ] <= effect_crt_frame )
			{

				//透明のオブジェクトを表示
				gObjCharaClone[ i ].GetComponent<SpriteRenderer>().enabled = true;

				//演出処理
				//大きくする
				iTween.ScaleTo(gObjCharaClone[ i ] , 
				               iTween.Hash(
							"y" , 1.25f
							,"x" , 1.25f
							, "time" , 0.5f
							, "easetype" , iTween.EaseType.linear
								)
				               );
				
				//透明にする
				iTween.FadeTo(gObjCharaClone[ i ] , 
				              iTween.Hash(
						"alpha" , 0.0f
						, "time" , 0.45f
						, "easetype" , iTween.EaseType.linear
							)
				              );
			

			}

			// The counter is exactly 0 right after InitSkillEffect and right after a wrap, so this
			// restores each clone to hidden, scale 1 and alpha 1 before the cycle restarts.
			if( effect_crt_frame == 0.0f )
			{
				//ステータス初期化
				iTween.Stop( gObjCharaClone[ i ] );
				
				gObjCharaClone[ i ].GetComponent<SpriteRenderer>().enabled = false;
				
				Common2D.SetScaleX( gObjCharaClone[ i ] , 1.0f );
				
				Common2D.SetScaleY( gObjCharaClone[ i ] , 1.0f );
				
				Color tempC = gObjCharaClone[ i ].renderer.material.color;
				
				tempC.a		= 1.0f;
				
				gObjCharaClone[ i ].renderer.material.color = tempC;

			}

		}//end for

		// Tests the old value: once it passes 3 s the counter becomes exactly 0, and the reset
		// above runs on the next call, so the sequence repeats about every 3 s.
		effect_crt_frame	= effect_crt_frame > 3.0f ? 0.0f : effect_crt_frame + Time.deltaTime;
	}

	//破棄(スキルクリック時)
	public void HideSkillEffect()
	{

		int i;

		//オブジェクトの削除
		for( i = 0 ; i < gObjCharaClone.Length ; i++ )
		{
			Destroy( gObjCharaClone[ i ] );
		}
	}
	
	//===================================
	//エモーションアイコン
	//===================================
	
	//エモーションアイコン画像読み込みおよび名称ひも付け
	public void LoadEmotionIcon()
	{

		int i , j;

		//エモーションの参照
		spEmotionIcon	= new Sprite[ ( uint )EmotionTypes.Max , 2 ];

		// RootDir is a static field on ResourcesCommon, so this value stays in place for any later
		// loads elsewhere.
		ResourcesCommon.RootDir	= "NotAssetBundle/";
		
		for( i = 0 ; i < ( int )EmotionTypes.Max ; i++ )
		{
			for( j = 0 ; j < 2 ; j++ )
			{

				spEmotionIcon[ i , j ] = new Sprite();

				// Two frames per emotion, e.g. i 2 and j 1 load "EmoIcon/icon_02_01"; from index
				// 10 on, the name becomes "icon_010_...".
				spEmotionIcon[ i , j ]		= ResourcesCommon.LoadSprite( "EmoIcon/icon_0" + i + "_0" + j );

			}
		}
	}
	
	/// <summary>
	/// エモーションアイコン変更
	/// </summary>
	/// <param name="icon_id"></param>
	public void ChangeEmoIcon(uint icon_id)
	{

		//エモーションが指定されたらIDを記憶して表示させる
		if( icon_id != ( uint )EmotionTypes.None )
		{

			// icon_id indexes spEmotionIcon directly, so it must be below EmotionTypes.Max.
			// Showing an icon leaves the frame timer as it was; only None resets it.
			crt_emo_icon_id     	= icon_id;

			gObjEmotionIcon.GetComponent<SpriteRenderer>().enabled	= true;

			gObjEmotionIcon.GetComponent<SpriteRenderer>().sprite	= spEmotionIcon[ icon_id , 0 ];
			
		}
		else
		{

			//時間の初期化
			emotion_icon_crt_frame	= 0.0f;

			//非表示にする
			gObjEmotionIcon.GetComponent<SpriteRenderer>().enabled	= false;
			
		}
		
	}

	//アニメーション
	public void UpdateEmoIcon()
	{

		int i;

		float temp;

		temp		= Time.deltaTime + emotion_icon_crt_frame;

		// The last table entry doubled, 0.25 × 2 = 0.5 s, is the loop length before the timer
		// wraps to 0.
		float max_frame	= emo_icon_frame_tbl[ emo_icon_frame_tbl.Length - 1 ] * 2.0f;

		emotion_icon_crt_frame	= temp > max_frame ? 0.0f : temp;

		for( i = 0 ; i < 2 ; i++ )
		{

			// Later entries overwrite earlier ones, e.g. at 0.3 s both pass and frame 1 is shown;
			// from 0 up to 0.25 s frame 0 shows.
			if( emo_icon_frame_tbl[ i ] <= emotion_icon_crt_frame )
			{
				gObjEmotionIcon.GetComponent<SpriteRenderer>().sprite	= spEmotionIcon[ crt_emo_icon_id , i ];
			}



		}


	}



	
}
