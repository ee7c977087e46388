/*
 * Plays the staff roll. It shows the first StaffData entry, then each cycle fades out, swaps in
 * the next entry's background, text and bust-up, and fades back in. When the list runs out it
 * changes to GameController.AdvNextSceneName, and a left click goes there at once. The bust-up set
 * is chosen by GameController.PrevSceneName, and entry i uses BustUpIDList[i] of that set. A
 * FadeCamera is created if missing, and its completion callbacks chain each step to the next.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// StaffRollシーンのコントローラ
/// </summary>
public class StaffRollController : MainSceneBase {

	/// <summary>
	/// バストアップのアンカー座標を格納するGameObject
	/// </summary>
	[SerializeField]
	private GameObject bustupAnchor;

	/// <summary>
	/// テキストのアンカー座標を格納するGameObject
	/// </summary>
	[SerializeField]
	private GameObject textAnchor;

	/// <summary>
	/// バックグラウンドのアンカー座標を格納するGameObject
	/// </summary>
	[SerializeField]
	private GameObject backGroundAnchor;

	/// <summary>
	/// スタッフロールのテキスト等のデータが格納されたリスト
	/// </summary>
	[SerializeField]
	private List<StaffData> staffDataList;

	/// <summary>
	/// 場面ごとのバストアップのIDリスト
	/// </summary>
	[SerializeField]
	private List<StaffRollBustUps> BustUps;

	/// <summary>
	/// シーン名をキーとしてバストアップのリストが値
	/// </summary>
	private Dictionary<string, StaffRollBustUps> dictBustUpIDs;

	/// <summary>
	/// ControllerBase型のController
	/// </summary>
	private ControllerBase controller;

	/// <summary>
	/// 現在表示中のスタッフロールのバストアップリスト
	/// </summary>
	private StaffRollBustUps dispBustUps;

	/// <summary>
	/// ゲーム終了後に飛ぶ先のシーン名
	/// </summary>
	private string nextSceneName;

	/// <summary>
	/// スタッフリスト
	/// スタッフが格納されたリストのインデックス番号
	/// </summary>
	private int it;

	/// <summary>
	/// 次のスタッフ表示まで時間. 文字が消え始める時間から再度現れるまでの時間
	/// </summary>
	[SerializeField]
	private float toNextStaffTime = 4f;

	/// <summary>
	/// 文字が消えるまでの時間. 文字が現れるまでの時間
	/// </summary>
	[SerializeField]
	private float fadeTime = 1f;

	/// <summary>
	/// BustUps needs at least four entries, mapped in order to adv_14 to adv_17. A PrevSceneName
	/// other than these keys makes the dictionary lookup throw KeyNotFoundException.
	/// </summary>
	protected override void SceaneAwake ()
	{
		//Controllerをインスタンス化
		controller = new ControllerBase();

		//シーン名に対応したバストアップの情報
		//起動したシーンによって不感応
		dictBustUpIDs = new Dictionary<string, StaffRollBustUps> {
			{ "adv_14", BustUps[0] }, 
			{ "adv_15", BustUps[1] },
			{ "adv_16", BustUps[2] },
			{ "adv_17", BustUps[3] },
		};

		//TIPSから起動した時になぜかシーン名が保存されないので仮で代入
		if (string.IsNullOrEmpty (GameController.PrevSceneName)) {
			GameController.PrevSceneName = "adv_14";
		}

		//ゲームコントローラのシーン情報から起動したシーンを取得
		dispBustUps = dictBustUpIDs[GameController.PrevSceneName];

		//フェードカメラのインスタンスがない時
		if (!SingletonMonoBehaviour<FadeCamera>.Instance) {
			// RootDir is static, so it is set before each Resources load here.
			ResourcesCommon.RootDir = "NotAssetBundle/";
			Instantiate (ResourcesCommon.LoadPrefab ("Prefabs/FadeCamera/FadeCamera"));
		}
	
		//マスクを変更する
		ResourcesCommon.RootDir = "NotAssetBundle/";
		Texture texture = ResourcesCommon.LoadTexture("Textures/Default");
		SingletonMonoBehaviour<FadeCamera>.Instance.UpdateMaskTexture( texture );
		
		return;
	}

	/// <summary>
	/// Shows entry 0 directly, without a fade, and moves it to 1. The first SetStaffData call then
	/// fades to entry 1 after toNextStaffTime seconds, 4 by default.
	/// </summary>
	protected override void SceaneStart ()
	{
		//音楽
		SoundManager.Instance.PlayBGM(22);

		// 現在表示中のバストアップ集のIDリストにある最初のバストアップのIDを渡し、stafdataにセットする
		// バストアップは最初の1コマのみ
		UpdateStaffData (staffDataList[0], dispBustUps.BustUpIDList[0]);

		// 次のスタッフデータに進める
		it++;

		//4秒経ったらテキストを更新する
		Invoke("SetStaffData",toNextStaffTime);

		return;
	}

	protected override void SceaneUpdate ()
	{
		// 左クリックでADVに移行
		if(Input.GetMouseButtonUp(0))
		{
			// Checked every frame, so a released left button leaves the roll at any point in the
			// sequence.
			ChangeScene(GameController.AdvNextSceneName);
		}

		return;
	}

	/// <summary>
	///  テキストのフェードが開始されるよ！
	/// </summary>
	private void SetStaffData()
	{
		//スタッフがいなくなったら、advへ移行
		if (staffDataList.Count - 1 < it)
		{
			// it passes the last index once every entry has been shown; with 5 entries, the call
			// made when it is 5 ends the roll.
			ChangeScene(GameController.AdvNextSceneName);
			return;
		}

		//フェードアウトで文字を消した後に、該当するスタッフデータがテキストにセットされる
		SingletonMonoBehaviour<FadeCamera>.Instance.FadeOut(fadeTime, false,
			() => {
				//今表示している文字をDisableにする
				textAnchor.SendMessage ("OnMeshDisable", null, SendMessageOptions.DontRequireReceiver);
				//文字を入れ替える
				UpdateStaffData( staffDataList[it], dispBustUps.BustUpIDList[it]);
				// Advanced inside the fade-out callback, after the entry is shown, so the next
				// call sees the following index. BustUpIDList needs at least as many IDs as
				// staffDataList has entries.
				it++;
				//フェードインでブラック解除
				SingletonMonoBehaviour<FadeCamera>.Instance.FadeIn (fadeTime, false, () => {
					
					// The next step is scheduled only after the fade-in finishes, so with the
					// defaults a cycle takes 1 + 1 + 4 = 6 seconds.
					Invoke ("SetStaffData", toNextStaffTime);
					return;
				});
				return;
			});
	}

	private void UpdateStaffData(StaffData staffData, int bustUpID)
	{
		// The background is set before the bust-up, because a still entry replaces the background
		// again in UpdateBustup.
		UpdateBackGround (staffData.Bg);
		UpdateText(staffData.Text);
		UpdateBustup(bustUpID, staffData.IsDispStill);
	}

	private void UpdateBustup(int bustupID, bool isDispStill)
	{
		//新しいバストアップにいったら該当バストアップ座標にバストアップを生成するメソッドを呼んで描画する
		Common2D.DestroyChildlen(bustupAnchor);
		// Old bust-ups are removed first. A still entry then shows no bust-up: it loads the
		// character asset only to take its sprite as the background, destroys that object, and
		// starts the text fade one second later.
		if (!isDispStill) {//デフォルトなら
			// バストアップ座標にバストアップを生成
			GameObject bustup = controller.CreateCharacterAdvBustUp((uint)bustupID, bustupAnchor.transform.position);
			// The world position given at creation is kept when the parent is set.
			bustup.transform.parent = bustupAnchor.transform;
			//CharacterAdvBustupControllerに描画したバストアップを各種処理させるためにメッセージを投げる
			bustupAnchor.SendMessage("ChangeBustUp", bustup, SendMessageOptions.DontRequireReceiver);
			// バストアップが一歩引いたようにする
			Common2D.SetChildSpriteColor(bustupAnchor, Color.gray);
		}else{//泣いている泥団子だったら

			//遅らせのフェードインの前に泥団子が消えては悲しいので
			Invoke("OnTextFadeStart", 1f);

			//泥団子はSprite1枚絵
			GameObject dorodango = controller.CreateCharacterAdvBustUp((uint)bustupID, backGroundAnchor.transform.position);
			
			//backGroundAnchorの座標に生成した泥団子の絵を、bg用のspriteにして
			Sprite dorodangoSpr = dorodango.GetComponent<SpriteRenderer>().sprite;
			
			//泥団子のbgを描画
			UpdateBackGround(dorodangoSpr);
			
			//生成したはいいけど一度しか使わない上に邪魔だから消す
			Destroy (dorodango);
		}
		
	}
	/// <summary>
	/// textAnchor must have a TextMesh; the whole asset text replaces the shown text.
	/// </summary>
	private void UpdateText(TextAsset textAsset)
	{
		//テキストアンカーに現在のテキストデータをセットする
		textAnchor.GetComponent<TextMesh>().text = textAsset.text;
	}
	private void UpdateBackGround(Sprite sprite)
	{
		// backGroundAnchor must have a SpriteRenderer.
		backGroundAnchor.GetComponent<SpriteRenderer>().sprite = sprite;
	}

	/// <summary>
	/// Scheduled only for still entries; because of DontRequireReceiver, textAnchor does not need a
	/// receiver.
	/// </summary>
	private void OnTextFadeStart()
	{
		//フェードインをさせたいテキストを扱うControllerにメッセージを送る
		textAnchor.SendMessage ("ChangeText", null, SendMessageOptions.DontRequireReceiver);
	}

	private void OnTextInComplete()
	{
	}
}
