/*
 * Provides one persistent sound player. Instance returns the existing SoundManager or creates a
 * GameObject for it, and Awake keeps only the first tagged object alive across scene loads. Awake
 * loads each name in clip_name_list from the Audio folder into clip_list at the same index, so
 * callers pass numeric indices to PlaySE and PlayBGM. Sound effects and music share one
 * AudioSource, and PlayOneShot layers the effects over the looping music.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	// Kill用定数
	private const string SOUND_MANAGER_NAME = "SoundManager";
	private const string SOUND_MANAGER_TAG_NAME = "SoundManager";

	protected static SoundManager instance;
	private AudioSource source;
	private string path;

    public string[] clip_name_list = new string[]{ "se_answer1", "se_bonus", "se_cancel",
                                                    "se_dialog", "se_exp", "se_expg",
                                                    "se_failure", "se_lvup", "se_mget",
                                                    "se_mgrow", "se_pass", "se_perfect",
                                                    "se_qstart", "se_right", "se_skill",
                                                    "se_start", "se_time", "se_touch",
                                                    "se_ttop", "se_wrong", "bgm_home",
                                                    "bgm_quiz", "bgm_title", "se_siori",
                                                    "se_jtouch", "se_htoq", "se_otouch",
                                                    "se_qdeci", "se_rtogrow", "se_stamp",
                                                    "se_rakuba", "se_senkou", "se_fish",
                                                    "se_hanabi", "se_doarenda", "se_gass",
                                                    "se_kengeki", "se_karaburi", "bgm_home2",
                                                    "bgm_kintyou", "bgm_kanasimi", "bgm_ketui",
                                                    "se_rakuseki"};

	public AudioClip[] clip_list;
    private uint nowPlayBgmNumber;

    public static SoundManager Instance {
		get {
			if( instance == null) {
				instance = (SoundManager) FindObjectOfType(typeof(SoundManager));
				// AddComponent runs Awake at once, so the new instance has loaded its clips before
				// Instance returns.
				if( instance == null )	CreateSoundManager();
			}
			return instance;
		}
	}

	private static void CreateSoundManager() {
		GameObject soundManager = new GameObject();
		soundManager.name = SOUND_MANAGER_NAME;
		soundManager.tag = SOUND_MANAGER_TAG_NAME;
		instance = soundManager.AddComponent<SoundManager>();
		return;
	}

	public void Awake() {
		// シーンを跨いで保持
		GameObject[] SoundManagerObj = GameObject.FindGameObjectsWithTag(SOUND_MANAGER_TAG_NAME);

		// A second object with the tag, such as one in a newly loaded scene, destroys itself so
		// that only the first keeps playing.
		if(SoundManagerObj.Length > 1) {
			Destroy(this.gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		int i = 0;

		path = "Audio/";

		clip_list = new AudioClip[clip_name_list.Length];
		
		// Changes the shared ResourcesCommon.RootDir before loading the clips; the value is not
		// restored afterward.
		ResourcesCommon.RootDir = "NotAssetBundle/";
		
		for (i = 0; i < clip_name_list.Length; i++) {
            clip_list[i] = (AudioClip)ResourcesCommon.LoadAudioClip(path + clip_name_list[i]);
		}

		this.source = this.gameObject.AddComponent<AudioSource>();
		this.source.volume = 0.5f;
	}

	public void PlaySE(uint index) {
		// The index must be below the clip count, which is 43 with the default list; for example,
		// 17 plays "se_touch".
		this.source.PlayOneShot(clip_list[index]);
	}

	public void PlayBGM(uint index) {
        // nowPlayBgmNumber starts at 0 and StopSound resets it to 0, so in that state PlayBGM(0)
        // returns without playing; repeating the current index leaves the track running instead of
        // restarting it.
        if (index == nowPlayBgmNumber) {
            return;
        }
		this.source.loop = true;		
		this.source.clip = clip_list[index];		
		this.source.Play();
        nowPlayBgmNumber = index;
	}

	public void StopSound() {
		this.source.Stop();
		nowPlayBgmNumber = 0;
	}

}
