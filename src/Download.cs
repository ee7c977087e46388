/*
 * Drives the startup download of asset bundles, then moves on to Title. SceaneStart prepares an
 * error dialog that quits the app and starts AssetBundleDownload. That coroutine waits, checks the
 * app version, runs AssetBundleManager.VersionCheck, then downloads every requested bundle in turn
 * and sets isCacheComplete. SceaneUpdate does nothing until the version check reports Complete,
 * then advances the progress bar and changes scene once all files exist and isCacheComplete is
 * set. Error and update callbacks show the dialog and stop every coroutine of this component.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ダウンロードシーンを担当するクラス
/// </summary>
public class Download : MainSceneBase {

	/// <summary>
	/// old_progress is the last progress read for the file now downloading; all_progress sums
	/// progress over all files, so each finished file adds about 1.0.
	/// </summary>
	public float old_progress;
	public float all_progress;
    private bool isCacheComplete = false;
    public Dialog dialog;

	public GameObject gObjProgressBar;
	public GameObject gObjProgressText;
    [SerializeField]
    private GameObject downloadMessageObject;
    private TextObject3D downloadMessage;
    [SerializeField]
    private GameObject downloadBarObject;
    private Bar downloadBar;
    [SerializeField]
    private GameObject downloadProgressText;
    private TextObject3D downloadProgress;

	protected override void SceaneAwake()
	{
        // Registered before any download starts, so failures inside AssetBundleManager reach
        // DownloadError.
        AssetBundleManager.SetErrorCallback(DownloadError);
		gObjProgressBar = GameObject.Find( "bar" );
		old_progress = 0.0f;
		all_progress = 0.0f;
	}

	protected override void SceaneStart(){

		SoundManager.Instance.PlayBGM (20);

        dialog = GameObject.Find("DIALOG").GetComponent<Dialog>();
        dialog.SetText("ダウンロードに失敗しました。\n申し訳ございませんが、\nアプリを終了します。");
        dialog.SetYesButtonText("確認");
        // The yes button quits the app and the no button is hidden; the dialog stays hidden until
        // an error shows it.
        dialog.SetFunc(ApplicationEnd, null);
        dialog.SetNoButtonEnable(false);
        dialog.SetEnable(false);

        downloadProgress = downloadProgressText.GetComponent<TextObject3D>();
        downloadBar = downloadBarObject.GetComponent<Bar>();
        downloadMessage = downloadMessageObject.GetComponent<TextObject3D>();

        downloadBar.SetLengthByRatio(0.0f, 1.0f);
        downloadMessage.SetText("ファイルのチェック中...");

        // ダウンロード処理をコールする
        StartCoroutine(AssetBundleDownload());
	}

    private IEnumerator AssetBundleDownload()
    {
        // 非同期通信する
        yield return new WaitForSeconds(1.5f);
        // The version check runs first; if an update is needed, CheckApplicationUpdate stops all
        // coroutines, so VersionCheck and the downloads below never run.
        yield return StartCoroutine(AppVersionManager.Instance.CheckAppVersion(DownloadError, CheckApplicationUpdate));
        yield return StartCoroutine(AssetBundleManager.VersionCheck());

        // 必要ファイルが1つもない場合は即終了させる
        if (0 >= AssetBundleManager.downloadFileCount)
        {
            // With no files to fetch, text and bar go straight to full; the loop below then has
            // nothing to do and isCacheComplete is set at once.
            downloadProgress.SetText("100%");
            downloadMessage.SetText("ファイルのチェック中...");
            downloadBar.SetLengthByRatio(1.0f, 0f);
        }
        else
        {
            downloadMessage.SetText("ダウンロード中です...");
        }

        // リストにあるファイル分ダウンロードする
        foreach (string assetUrl in AssetBundleManager.dictReqAssetBundleInfo.Keys)
        {
            // Each download is awaited, so bundles are fetched one at a time in dictionary key
            // order.
            yield return StartCoroutine(AssetBundleManager.Download(assetUrl, AssetBundleManager.dictReqAssetBundleInfo[assetUrl]));
        }

        // 全体のダウンロードが終わった事を示す
        isCacheComplete = true;
        // ダウンロードが完了した旨をテキストで表示する
        downloadMessage.SetText("ダウンロード完了");
    }

	protected override void SceaneUpdate()
	{
        // Until the version check is Complete, neither progress nor completion is checked.
        if (AssetBundleManager.verCheckStatus != AssetBundleManager.DownloadStatus.Complete)
        {
            return;
        }
        // ダウンロードが完了しているかチェック
        CheckDownloadStatus();
        // プログレスバーのアップデート
        ProgressBarUpdate();
	}

    /// <summary>
    /// GUI描画を行う
    /// </summary>
    protected override void SceaneOnGUI()
    {
        // Returning when the file count is 0 also keeps the division below from running with a
        // zero divisor.
        if ((0 >= AssetBundleManager.downloadFileCount) || IsDownloadCompleted()) return;

        // For example, all_progress 1.5 over 3 files gives (1.5 / 3) * 100 = 50, truncated by the
        // cast to an int.
        int percent = (int)((all_progress / AssetBundleManager.downloadFileCount) * 100);

        downloadProgress.SetText(percent.ToString() + "%");
    }

    /// <summary>
    /// プログレスバーのアップデート
    /// </summary>
    private void ProgressBarUpdate()
	{
		float p = 0.0f;
		float sa_p = 0.0f;

		Vector3 scale = gObjProgressBar.transform.localScale;
		
		//ダウンロード中
		if ( !AssetBundleManager.IsWwwDone() )
		{
			// Only the change since the last frame is added: a file read at 0.4 and then 1.0 adds
			// 0.4 and 0.6, so all_progress grows by 1.0 for that file.
			p = AssetBundleManager.GetLoadProgress();	//ダウンロード進捗取得
			
			sa_p = p - old_progress;		//前回との差分計算
			
			old_progress = p;				//前回の進捗座標を記録
			
			all_progress += sa_p;			//差分分を進捗座標に加算
		}
		//DL完了
		else
		{
			// Reset between files, so the next file's progress is measured from zero again.
			old_progress = 0.0f;
		}

        if (!AssetBundleManager.IsAllFileExist() && !isCacheComplete)
        {
            // The bar object found as "bar" in SceaneAwake is scaled on x by the finished
            // fraction, for example 1.5 / 3 = 0.5; Max keeps the scale from going negative.
            scale.x = Mathf.Max(all_progress / AssetBundleManager.downloadFileCount, 0.0f);
            gObjProgressBar.transform.localScale = scale;
        }
	}

	private void CheckDownloadStatus()
	{
        // 既にダウンロードされてあればシーン遷移を行う
        if (AssetBundleManager.IsAllFileExist() && isCacheComplete)
        {
            // Runs on every SceaneUpdate in which both conditions hold, setting full text and bar
            // before calling ChangeScene.
            downloadMessage.SetText("ダウンロード完了");
            downloadProgress.SetText("100%");

            Common2D.SetScaleX(gObjProgressBar, 1.0f);
			ChangeScene("Title");
        }
	}

    private void DownloadError(string error_message)
    {
        // Only the text changes, so the yes button still quits; stopping coroutines ends the
        // download loop.
        dialog.SetEnable(true);
        dialog.SetText(error_message);
        StopAllCoroutines();
    }

    private void CheckApplicationUpdate(bool needUpdate)
    {
        // 店舗名をセット(バレバレだけど)
        string storeName = "Google Play";

        // On an update, the dialog's yes button opens the store and all coroutines stop, so the
        // scene waits on the dialog.
        if (needUpdate)
        {
            dialog.SetEnable(true);
            dialog.SetYesButtonText("更新する");
            dialog.SetText("最新のバージョンがあります。\n" + storeName + "　で\nアップデートを行ってください。", false);
            dialog.SetFunc(AppVersionManager.Instance.OpenURLToStore, null);
            // アップデートを促したら処理を終了する
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// ダウンロードが完了しているかどうかを返す(判定用のみに使用する)
    /// </summary>
    /// <returns></returns>
    private bool IsDownloadCompleted()
    {
        // ダウンロード終了判定
        if (AssetBundleManager.IsAllFileExist() && isCacheComplete)
        {
            return true;
        }
        return false;
    }

    private void ApplicationEnd()
    {
        Application.Quit();
    }
}
