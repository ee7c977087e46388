/*
 * Base for scene scripts. Unity's Awake, Start, Update, OnGUI and OnDestroy are forwarded to
 * virtual Sceane methods that subclasses override. Protected helpers handle scene changes through
 * the Loading scene, layout loading from an asset bundle, character bust-ups, ad banners and
 * SpriteStudio animations. ChangeScene records the previous and next scene names in GameController
 * before loading Loading.
 */
using UnityEngine;
using UnityEngine.SS;

/// <summary>
/// 各シーンスクリプトの基底クラス。UnityのコールバックをSceane～に振り分け、シーン遷移などの共通処理を持つ
/// </summary>
public class MainSceneBase : MonoBehaviour
{
	// システムダイアログ（表示中は各シーンのタッチ処理を止める）
	public GameObject systemDialog = null;

	/// <summary>
	/// The Unity message methods are private here, so subclasses hook in only through the virtuals.
	/// </summary>
	void Awake()		{ SceaneAwake(); }
	void Start()		{ SceaneStart(); }
	void Update()		{ SceaneUpdate(); }
	void OnGUI()		{ SceaneOnGUI(); }
	void OnDestroy()	{ SceaneOnDestroy(); }

	protected virtual void SceaneAwake(){}
	protected virtual void SceaneStart(){}
	protected virtual void SceaneUpdate(){}
	protected virtual void SceaneOnGUI(){}
	protected virtual void SceaneOnDestroy(){}

	/// <summary>
	/// Loadingシーンを経由して次のシーンへ遷移する
	/// </summary>
	protected void ChangeScene(string scene_name)
	{
		// This is read before LoadLevel, while the current scene's name is still the loaded one.
		GameController.PrevSceneName = Application.loadedLevelName;
		GameController.NextSceneName = scene_name;
		// The Loading scene is always loaded, and the real target travels in
		// GameController.NextSceneName.
		Application.LoadLevel(SCENE.Loading.ToString());
	}

	/// <summary>
	/// SpriteStudioのアニメーションを1回再生し、終了したらシーン遷移する
	/// </summary>
	protected void ChangeSceneWithSsa(string scene_name, GameObject ssa_obj)
	{
		SsSprite sprite = ssa_obj.GetComponent<SsSprite>();
		// The renderer and sprite are enabled because the object may start hidden, and AnimFrame 0
		// restarts the animation from its first frame.
		ssa_obj.GetComponent<MeshRenderer>().enabled = true;
		sprite.enabled = true;
		sprite.AnimFrame = 0f;
		sprite.PlayCount = 1;
		// The scene changes only when the single play finishes, not when this method returns.
		sprite.AnimationFinished = (SsSprite s) => { ChangeScene(scene_name); };
		sprite.Play();
	}

	/// <summary>
	/// シーンのレイアウトをアセットバンドルから生成する
	/// </summary>
	protected GameObject SceneAssetLoad(string asset_name)
	{
		// The bundle's prefab is instantiated, and the returned instance is the scene layout.
		return (GameObject)Object.Instantiate((GameObject)AssetBundleManager.Load(AssetBundleManager.SCENE_ASSET_BUNDLE, asset_name));
	}

	/// <summary>
	/// キャラクターのバストアップを読み込んでroot_nameのオブジェクトの子にする（ControllerBaseの処理を使う）
	/// </summary>
	protected void SetAndLoadCharacterAsset(string root_name, uint character_id, string character_data_root = "")
	{
		// A throwaway ControllerBase subclass gives scene scripts access to ControllerBase's
		// loader, which they do not inherit.
		new CharacterAssetLoader().Load(root_name, (int)character_id, character_data_root);
	}

	private class CharacterAssetLoader : ControllerBase
	{
		public void Load(string root_name, int character_id, string character_data_root)
		{
			SetAndLoadCharacterAsset(root_name, character_id, character_data_root);
		}
	}

	/// <summary>
	/// 広告バナーを表示する
	/// </summary>
	protected void DispAdBanner(float height, float x)
	{
		AdBannerManager.ShowAdBanner(height, x);
	}

	/// <summary>
	/// アニメーションの複製を作って1回再生する。複製を返す
	/// </summary>
	protected GameObject PlaySsaAnimation(GameObject ssa_obj, bool is_destroy_at_end)
	{
		// The copy takes the original's parent, local position and scale, so it appears in the
		// same place and the original stays reusable.
		GameObject copy = (GameObject)Object.Instantiate(ssa_obj);
		copy.transform.parent = ssa_obj.transform.parent;
		copy.transform.localPosition = ssa_obj.transform.localPosition;
		copy.transform.localScale = ssa_obj.transform.localScale;
		copy.GetComponent<MeshRenderer>().enabled = true;
		SsSprite sprite = copy.GetComponent<SsSprite>();
		sprite.enabled = true;
		sprite.AnimFrame = 0f;
		sprite.PlayCount = 1;
		// With is_destroy_at_end true, the copy removes itself after its one play; otherwise the
		// caller owns it.
		sprite.DestroyAtEnd = is_destroy_at_end;
		sprite.Play();
		return copy;
	}

	/// <summary>
	/// 名前のアニメーションを新しく生成して再生する
	/// </summary>
	protected GameObject CreateSsaAnimation(string anime_name, Vector3 pos, bool is_destroy_at_end, int play_count)
	{
		GameObject ssa_obj = SsSprite.CreateGameObject(anime_name);
		SsSprite sprite = ssa_obj.GetComponent<SsSprite>();
		sprite.Animation = SsAssetDatabase.Instance.GetAnime(anime_name);
		ssa_obj.transform.localPosition = pos;
		sprite.DestroyAtEnd = is_destroy_at_end;
		sprite.PlayCount = play_count;
		sprite.Play();
		return ssa_obj;
	}

	/// <summary>
	/// 特殊なシーン遷移の番号（GameDefine.SP_SCENE_SET_LISTの添字）。該当なしは-1
	/// </summary>
	protected int CheckSpSceneChange(string prev_scene_name, string next_scene_name)
	{
		// The key is both names joined by one space, such as "Home QuizSelect", and an absent pair
		// gives -1.
		return System.Array.IndexOf(GameDefine.SP_SCENE_SET_LIST, prev_scene_name + " " + next_scene_name);
	}
}
