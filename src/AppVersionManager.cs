/*
 * Asks the server for the latest version and compares it with APP_VERSION. CheckAppVersion is a
 * coroutine: a failed request goes to error_callback, and a successful one tells update_callback
 * whether the server's version is newer. OpenURLToStore then sends the player to the store page.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アプリのバージョンをサーバーに問い合わせ、更新が必要ならストアへ誘導する
/// </summary>
public class AppVersionManager : SingletonMonoBehaviour<AppVersionManager>
{
	// このアプリのバージョン
	public const string APP_VERSION = "1.0.0";

	// 最新バージョンを返すURL（本文がバージョン文字列 例:"1.0.1"）
	public static string VersionUrl = AssetBundleManager.assetUrl + "version.php";

	// ストアのアプリページ
	public const string STORE_URL = "https://play.google.com/store/apps/details?id=com.example.app";

	/// <summary>
	/// 最新バージョンを取得し、通信失敗ならerror_callback、成功なら更新が必要かをupdate_callbackに渡す
	/// </summary>
	public IEnumerator CheckAppVersion(System.Action<string> error_callback, System.Action<bool> update_callback)
	{
		WWW www = new WWW(VersionUrl);
		yield return www;

		if (www.error != null)
		{
			error_callback("バージョンの確認に失敗しました。アプリを終了します。");
			yield break;
		}

		// Trim removes surrounding whitespace or a trailing newline before parsing, so a body of
		// "1.0.1" compared with "1.0.0" gives true.
		System.Version latest = new System.Version(www.text.Trim());
		update_callback(latest > new System.Version(APP_VERSION));
	}

	public void OpenURLToStore()
	{
		Application.OpenURL(STORE_URL);
	}
}
