using UnityEngine;
using UtageExtensions;

/// <summary>
/// ※ゲーム起動時に１回だけ呼ばれる。タイトルシーン以降には行かない！！！
/// </summary>
public class GameManager : MonoBehaviour
{
    string scene_name;

    void Awake()
    {

        // The scene holding this object decides which scene script gets added below.
        scene_name = Application.loadedLevelName;
        //キャラクターマスタの初期化
        CharacterMaster.InitCharacterMaster();
        
        //データ作成（データがなければ）
        SaveDataManager.CheckAndCreateSaveData();
        // Both data sets are created only when absent, so existing saves are kept.
        ConfigDataManager.CheckAndCreateConfigData();
        
        // 各シーンのスクリプト追加
        if (TutorialManager.IsTutorial())
        {
            TutorialManager.AddTutorialSceneScript(scene_name);
        }
        else
        {
            TutorialManager.AddNormalSceneScript(scene_name);
        }
        
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
