/*
 * Sizes a gauge bar by setting the x of its local scale to a ratio between 0 and 1. BarUpdate
 * turns elapsed over limit time into a remaining ratio, picks a color band from the lower bounds
 * in scale_tbl, and blinks the sprite alpha once the ratio reaches 0.23 or less; an active Skill
 * in its effect time overrides the color. Other methods set the length directly, step it toward a
 * target once per call, or hand it to iTween.
 */
using UnityEngine;


//===================================
//ゲージバー
//===================================
public class Bar : MonoBehaviour {

	//===================================
	//基本パラメータ
	//===================================
	public Vector3			pos;			//位置
	public Vector3			scale;			//大きさ
	public float			alert_length;	//警告音を鳴らすLifeGauge上の位置
	public float			animation_count;//アニメーションカウント
	public Skill			skill;			//スキルクラスの参照

	//基本色
	//1 : 赤
	//2 : 黄
	//3 : 青
	//4 : 白(デフォルトカラー)
	public Color[]			color_tbl;		//色テーブル

	//スキルで使用する色
	public Color			skill_active_color;

	//スケールのテーブル
	public Vector3[]			scale_tbl;	//スケールを実験的に定義したテーブル


	//===================================
	//コンストラクタ
	//===================================
	public Bar( string gObjName, Skill skill )
	{

		//基本パラメータの取得
		pos			= this.transform.localPosition;
		scale		= this.transform.localScale;
		this.skill	= skill;
		animation_count = 0.0f;
		
		color_tbl = new Color[4];
		color_tbl[ 0 ]	= new Color( 0.9f , 0.1f , 0.1f );	//赤
		color_tbl[ 1 ]	= new Color( 0.85f , 0.85f , 0.25f );	//黄
		color_tbl[ 2 ]	= new Color( 0.25f , 0.85f , 1.0f );	//青
		color_tbl[ 3 ]	= new Color( 1.0f , 1.0f , 1.0f );		//白

		//スキル使用時の色
		skill_active_color	= new Color( 0.85f , 0.5f , 0.1f );

		scale_tbl = new Vector3[ 4 ];
		scale_tbl[ 0 ]	= new Vector3(	0.0f , 1.0f , 1.0f);	//赤
		scale_tbl[ 1 ]	= new Vector3(	0.23f , 1.0f , 1.0f);	//黄
		scale_tbl[ 2 ]	= new Vector3(	0.5f , 1.0f , 1.0f);	//青
		scale_tbl[ 3 ]	= new Vector3(	0.76f , 1.0f , 1.0f);	//白

	}

	//===================================
	//初期化
	//===================================
	public void Awake()
	{
		//基本パラメータの取得
		pos			= this.transform.localPosition;
		scale		= this.transform.localScale;

		color_tbl = new Color[4];
		color_tbl[ 0 ]	= new Color( 0.9f , 0.1f , 0.1f , 1.0f );	//赤
		color_tbl[ 1 ]	= new Color( 0.85f , 0.85f , 0.25f , 1.0f );	//黄
		color_tbl[ 2 ]	= new Color( 0.25f , 0.85f , 1.0f , 1.0f );	//青
		color_tbl[ 3 ]	= new Color( 1.0f , 1.0f , 1.0f , 1.0f );		//白

		//スキル使用時の色
		skill_active_color	= new Color( 0.85f , 0.5f , 0.1f , 1.0f );

		// Only the x values are read: they are the lower ratio bounds of the red, yellow, blue and
		// white bands, indexed like color_tbl.
		scale_tbl = new Vector3[ 4 ];
		scale_tbl[ 0 ]	= new Vector3(	0.0f , 1.0f , 1.0f);	//赤
		scale_tbl[ 1 ]	= new Vector3(	0.23f , 1.0f , 1.0f);	//黄
		scale_tbl[ 2 ]	= new Vector3(	0.5f , 1.0f , 1.0f);	//青
		scale_tbl[ 3 ]	= new Vector3(	0.76f , 1.0f , 1.0f);	//白
	}

	//===================================
	//メソッド
	//===================================
	//フレーム管理ー更新
	public void BarUpdate( float now_time , float limit_time )
	{

		int i;						//カウンタ
		float rate;					//算出した時間比率


		//時間比率を算出
		rate = 1.0f - ( 1.0f * ( now_time / limit_time ) );

		//0以下になりそうだったら0にする
		if( rate <= 0.0f )
		{
			rate = 0.0f;
		}

		//現在使っている色テーブルを特定する
		for( i = 0 ; i < scale_tbl.Length ; i++ )
		{
			// Rate is never below 0 and scale_tbl[0].x is 0, so the first match comes at i ≥ 1 and
			// i - 1 is a valid index; with no match i ends at 4 and white is used. Example: 0.25
			// fails 0.23 and passes 0.5 at i = 2, choosing yellow.
			if( rate < scale_tbl[ i ].x )
			{
				// Copies the sprite's current alpha into the band color so the color assigned
				// below keeps whatever alpha Blink left on the previous frame.
				color_tbl[ i - 1 ].a = GetAlpha();
				break;
			}
		}

		//LifeBarの伸び縮み
		scale.x = rate;

		this.transform.localScale = scale;

		//スキル使用中か判定
		if( skill.is_active && skill.IsEffectTime() )
		{
			((SpriteRenderer)GetComponent("SpriteRenderer")).color = skill_active_color;
		}
		else
		{
			//色の変更
			((SpriteRenderer)GetComponent("SpriteRenderer")).color = color_tbl[ i - 1 ];
		}


		//ゲージ量が急速警告以下になったら危険アニメーションを始める
		if( rate <= 0.23f )
		{
			Blink();
		}


	}

	//ゲージバーちかちかアニメーション
	public void Blink()
	{

		animation_count += Time.deltaTime;

		if( animation_count <= 0.25f )
		{
			// With frame 10 each call covers a tenth of the remaining distance, e.g. alpha 1
			// becomes 0.9, then 0.81, for the first 0.25 s, then rises back toward 1 for the next
			// 0.25 s.
			MoveColorAlpha( 0.0f , 10 );
		}
		else if( animation_count <= 0.5f )
		{
			MoveColorAlpha( 1.0f , 10 );
		}
		else
		{
			animation_count = 0.0f;
		}

	}

	//ゲージバー専用メソッド
	public void SetLengthByRatio( float now , float limit )
	{

		float rate;					//算出した時間比率
		
		
		//時間比率を算出
		rate = 1.0f - ( 1.0f * ( now / limit ) );
		
		//0以下になりそうだったら0にする
		if( rate <= 0.0f )
		{
			rate = 0.0f;
		}

		// The checks run in order, so now ≤ 0 empties the bar and limit ≤ 0 then overrides
		// everything with a full bar, discarding the division result; e.g. now 0 and limit 0 give
		// 1.
		if( now <= 0.0f )
		{
			rate = 0.0f;
		}

		if( limit <= 0.0f )
		{
			rate = 1.0f;
		}
		
		scale.x = rate;
		
		this.transform.localScale = scale;
	}

	//ゲージバー専用メソッド
	public void SetLengthByRatio2( float now , float limit )
	{
		
		float rate;					//算出した時間比率
		
		
		//時間比率を算出
		rate = ( 1.0f * ( now / limit ) ) * 1.0f;
		
		//0以下になりそうだったら0にする
		if( rate <= 0.0f )
		{
			rate = 0.0f;
		}
		
		if( now <= 0.0f )
		{
			rate = 0.0f;
		}
		
		if( limit <= 0.0f )
		{
			rate = 1.0f;
		}
		
		scale.x = rate;
		
		this.transform.localScale = scale;
	}

	//===================================
	//ゲージバーの減少アニメーション
	//===================================
	public void UpdateSubAnimation( float length , uint frame )
	{

		float distance;

		// The step is 1/frame of a full bar whatever the target, e.g. frame 60 shrinks it by about
		// 0.0167 per call; frame 0 gives an infinite step, so the bar snaps to length.
		distance	= 1.0f / ( float )frame;

		if( scale.x - distance > length)
		{
			scale.x		-= distance;
		}
		else
		{
			scale.x		= length;
		}

		this.transform.localScale = scale;
	}

	//===================================
	//ゲージバーの増加アニメーション
	//===================================
	public void UpdateAddAnimation( float length , uint frame )
	{
		
		float distance;
		
		// The step is length/frame, so growing from 0 reaches the target in exactly frame calls,
		// e.g. length 0.6 over 30 calls adds 0.02 each time.
		distance	= length / ( float )frame;
		
		if( scale.x + distance < length)
		{
			scale.x		+= distance;
		}
		else
		{
			scale.x		= length;
		}
		
		this.transform.localScale = scale;
	}

	//===================================
	//ゲージアニメーション
	//===================================
	public void UpdateAnimation( float length )
	{
		iTween.ScaleTo(
			this.gameObject,
			iTween.Hash(
				"x" , length
				, "time" , 1.25f
				, "easetype" , iTween.EaseType.linear
				)
			);

	}

	//===================================
	//ゲージアニメーション
	//===================================
	public void UpdateAnimation( float length , float time )
	{
		iTween.ScaleTo(
			this.gameObject,
			iTween.Hash(
				"x" , length
				, "time" , time
				, "easetype" , iTween.EaseType.easeOutCirc
				)
			);
		
	}

	//===================================
	//アルファ値の移動
	//===================================
	public void MoveColorAlpha( float alpha , uint frame )
	{

		Color color;
		
		color	= ((SpriteRenderer)GetComponent( "SpriteRenderer" )).color;

		if( color.a > alpha )
		{
			color.a	-= ( color.a - alpha ) / ( float )frame;
		}
		else
		{
			color.a	+= ( alpha - color.a ) / ( float )frame;
		}

		((SpriteRenderer)GetComponent( "SpriteRenderer" )).color	= color;
	}

	//===================================
	//色情報 A値の取得
	//===================================
	public float GetAlpha()
	{
		return ( ( SpriteRenderer )GetComponent( "SpriteRenderer" )).color.a;
	}

	//===================================
	//色情報 A値の取得
	//===================================
	public float GetColorAlpha()
	{
		return ( ( SpriteRenderer )GetComponent( "SpriteRenderer" )).color.a;
	}

	//===================================
	//setter
	//===================================

	//スケールのセット
	public void SetScale( Vector3 scale )
	{
		// Stops any running iTween on the bar first so a ScaleTo in progress does not overwrite
		// this scale on later frames.
		iTween.Stop( this.gameObject );

		this.transform.localScale = scale;
	}

	//スケールのセット
	public void SetScaleX( float scale_x )
	{

		Vector3 scale_temp;

		iTween.Stop( this.gameObject );

		scale_temp = this.transform.localScale;

		scale_temp.x		= scale_x;

		this.transform.localScale = scale_temp;
	}
	
	//ポジションのセット
	public void SetPosition( Vector3 pos )
	{
		iTween.Stop( this.gameObject );

		this.pos			= pos;

		this.transform.localPosition	= pos;
	}

	//カラーのセット
	public void SetColor( Color color )
	{
		((SpriteRenderer)GetComponent( "SpriteRenderer" )).color	= color;
	}

	//スキルのセット
	public void SetSkill( Skill skill )
	{
		this.skill		= skill;
	}
}
