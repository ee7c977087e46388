/*
 * Supplies the persistent-data base paths for save and asset-bundle files, both the same folder,
 * and a trial subfolder name.
 */
using UnityEngine;

/// <summary>
/// アプリで使う定数定義をまとめたクラス
/// </summary>
public class AppDefine
{
    // セーブデータ読み書き用
    public static string GameDataSavePath = Application.persistentDataPath + "/";

    // アセットバンドルファイル読み書き用
    public static string AssetBundleSavePath = Application.persistentDataPath + "/";

    public const string TRIAL_DATA_FOLDER_NAME = "TRIAL/";

}
