/*
 * Downloads encrypted asset bundles and serves objects from them through static state shared by
 * all callers. VersionCheck posts the platform to the server, reads a JSON list of bundle names
 * and versions, and fills dictReqAssetBundleInfo with full URLs, counting those not yet in Unity's
 * cache. Download is then run for each URL. It fetches the outer bundle through the cache,
 * decrypts the TextAsset inside it with aesCryptography, builds the real bundle from those bytes
 * and stores it by name in dictAssetBundleRefs, where Load finds it. Failures are reported through
 * errorCallBack, so SetErrorCallback must be called before VersionCheck, Download or FileWrite can
 * fail.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System;

using MiniJSON;

public class AssetBundleManager
{
    /// <summary>
    /// Pairs a bundle with the URL and version it was fetched under, so IsCached can ask Unity's
    /// cache about the same pair.
    /// </summary>
    private class AssetBundleRef
    {
        public AssetBundle assetBundle;
        public int version;
        public string url;

        public AssetBundleRef(string strUrlIn, int intVersionIn)
        {
            url = strUrlIn;
            version = intVersionIn;
        }

        public object LoadFromAssetBundle(string object_name)
        {
            return assetBundle.Load(object_name);
        }

        public bool IsCached()
        {
            return Caching.IsVersionCached(url, version);
        }

        public void Unload(bool isAllObject)
        {
            assetBundle.Unload(isAllObject);
        }
    }

    /* 認証ステータス */
    public enum DownloadStatus
    {
        Start,
        Downloading,
        Error,
        Complete,
    };

    public	const string	platform				= "Android";

    public const string EditorAssetBundlePath = "Assets/Editor/AssetBundleAssets/";
    /// <summary>
    /// VersionCheck sets this to Start on entry, then to Error or Complete; callers poll it because
    /// the coroutine returns no value.
    /// </summary>
    public static DownloadStatus verCheckStatus = DownloadStatus.Start;

    public static AesCryptography aesCryptography = new AesCryptography();

    public delegate void EventCallback(string message);
    public delegate void LoadedCallBack(GameObject loadedObject);
    public static EventCallback errorCallBack;
    public static LoadedCallBack loadedCallBack;

    /// <summary>
    /// Shared by VersionCheck and Download, so only the latest request is tracked; GetLoadProgress
    /// and IsWwwDone read it, and Download sets it to null when it finishes.
    /// </summary>
    private static WWW www;

    /// <summary>
    /// Incremented by VersionCheck for each listed bundle whose version is not yet cached.
    /// </summary>
    public static int downloadFileCount = 0;
    private static string hostUrl = "http://downloads.example/qmm/";
    public static string assetUrl = hostUrl + "AssetBundles/Production/";
	
	public	static	string	CHARACTER_ASSET_BUNDLE	= "CharacterAssets" + AesCryptography.SaveExtension;
	public	static	string	SCENE_ASSET_BUNDLE	= "SceneAssets" + AesCryptography.SaveExtension;

    /// <summary>
    /// Keys are full download URLs (assetUrl plus AssetName) and values are the required versions;
    /// VersionCheck fills it.
    /// </summary>
    public static Dictionary<string, int> dictReqAssetBundleInfo = new Dictionary<string, int>();
    /// <summary>
    /// Keys are bundle names with the URL path and SaveExtension stripped, e.g. "CharacterAssets"
    /// for CHARACTER_ASSET_BUNDLE.
    /// </summary>
    private static Dictionary<string, AssetBundleRef> dictAssetBundleRefs = new Dictionary<string, AssetBundleRef>();

    /// <summary>
    /// アセットバンドルバージョンチェック
    /// </summary>
    /// <returns></returns>
    public static IEnumerator VersionCheck()
    {
        verCheckStatus = DownloadStatus.Start;

        WWWForm form = new WWWForm();
        form.AddField("Platform", platform);

        www = new WWW(assetUrl + "index.php", form);
        yield return www;

        if (www.error != null)
        {
            String errorMessage = "チェック中に通信に失敗しました。アプリを終了します。";
            errorCallBack(errorMessage);
            verCheckStatus = DownloadStatus.Error;
            yield break;
        }

        string json = www.text;

        // リストに変換
        IList dataList = (IList)Json.Deserialize(json);

        foreach (IDictionary data in dataList)
        {
            // バージョン
            int version = int.Parse(data["Version"].ToString());
            // AssetBundle名
            string assetName = data["AssetName"].ToString();
            string reqAssetUrl = assetUrl + assetName;

            // まだダウンロードしていないアセットはカウントする
            if (!Caching.IsVersionCached(reqAssetUrl, version))
            {
                downloadFileCount++;
            }

            // Dictionary.Add throws on a key already present, so a repeated AssetName, or a second
            // run over the same list without clearing, raises an exception.
            dictReqAssetBundleInfo.Add(reqAssetUrl, version);
        }
        verCheckStatus = DownloadStatus.Complete;
    }

    public static IEnumerator Download(string assetUrl, int version)
    {
        // LoadFromCacheOrDownload needs the cache system ready, so this waits one frame at a time
        // until it is.
        while (!Caching.ready)
        {
            yield return null;
        }

        Debug.Log("Download URL : " + assetUrl);

        // HTTPキャッシュ対策にタイムスタンプを付けてリクエストを送る
        String timeStamp = "?time=" + System.DateTime.Now.GetHashCode();

        // The time query is built from the hash of the current time, so successive request URLs
        // differ and an intermediate HTTP cache does not answer with an old file.
        www = WWW.LoadFromCacheOrDownload(assetUrl + timeStamp, version);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error log : " + www.error);
            string errorMessage = "ダウンロードに失敗しました。アプリを終了します。";
            errorCallBack(errorMessage);
            yield break;
        }

        string[] assetUrlWords = assetUrl.Split('/');

        // Takes the last path segment and removes SaveExtension. A URL ending in
        // CHARACTER_ASSET_BUNDLE gives "CharacterAssets", which is both the TextAsset's name
        // inside the outer bundle and the key Load later uses.
        string assetName = assetUrlWords[assetUrlWords.Length - 1].Replace(AesCryptography.SaveExtension, string.Empty);
		
		AssetBundleRef loadedAssetBundle = new AssetBundleRef (assetUrl, version);

        TextAsset textAsset = www.assetBundle.Load(assetName) as TextAsset;
        
        byte[] decryptData = aesCryptography.Decrypt(textAsset.bytes);
        // Unload(false) frees the outer bundle but keeps the loaded TextAsset; decryption has
        // already produced decryptData.
        www.assetBundle.Unload(false);

        // CreateFromMemory builds the bundle asynchronously, and the yield waits for it before
        // acr.assetBundle is read.
        AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(decryptData);
        yield return acr;
        loadedAssetBundle.assetBundle = acr.assetBundle;
        // Add throws if a bundle with the same name was already stored by an earlier Download.
        dictAssetBundleRefs.Add (assetName, loadedAssetBundle);
        
        www.Dispose();
        www = null;
    }

    public static void FileWrite(string file_path, byte[] data)
    {
        Debug.Log("FileWrite FilePath : " + file_path);
        Debug.Log("FileWrite DataSize : " + data.Length);
        try
        {
            // Data is decrypted before it is written, so the file holds plain bytes; any exception
            // from decrypting or writing goes to errorCallBack and is not rethrown.
            System.IO.File.WriteAllBytes(file_path, aesCryptography.Decrypt(data));
        }
        catch
        {
            String errorMessage = "ファイルの保存に失敗しました。アプリを終了します。";
            errorCallBack(errorMessage);
        }

    }

    public static object Load(string bundle_name, string object_name)
    {

        // Callers may pass the constant with SaveExtension or the bare name, since both map to the
        // key Download stores. The method returns null when that bundle has not been downloaded.
        bundle_name = bundle_name.Replace(AesCryptography.SaveExtension, string.Empty);

        AssetBundleRef assetBundleRef = null;
        if (dictAssetBundleRefs.TryGetValue(bundle_name, out assetBundleRef))
        {
            object asset = assetBundleRef.assetBundle.Load(object_name);
            Debug.Log("Load Success : " + asset);
            return asset;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// エディタでアセットの取得
    /// </summary>
    public static object LoadForEditor(string bundle_name, string object_name)
    {
        string path = EditorAssetBundlePath;

        TextAsset textAsset = Resources.LoadAssetAtPath<TextAsset>(path + bundle_name);
        Debug.Log(path + bundle_name);
        Debug.Log(textAsset.bytes.Length);
        // The bytes are used as stored, without the decryption Download applies; Unload(false)
        // afterwards frees the bundle but keeps the returned object.
        AssetBundle assetBundle = AssetBundle.CreateFromMemoryImmediate(textAsset.bytes);
        Debug.Log(assetBundle);
        object asset = assetBundle.Load(object_name);
        assetBundle.Unload(false);
        return asset;
    }

	// ロード状況取得
	public	static	float	GetLoadProgress()
	{
		// Clamps progress to at most 1.
		if (AssetBundleManager.www.progress > 1) {
			return 1.0f;
		} else {
			return AssetBundleManager.www.progress;
		}
	}

    public static bool IsWwwDone()
    {
        // A null www counts as done, which is the case before any request and after Download has
        // finished.
        if (www == null)
            return true;
        else
            return www.isDone;
    }

    public static bool IsAllFileExist()
    {
        // Returns false at the first required URL whose version is not cached; with an empty
        // dictionary, as before VersionCheck, it returns true.
        foreach (string url in dictReqAssetBundleInfo.Keys)
        {
            int intVersion = dictReqAssetBundleInfo[url];
            
            bool bobIsExist = Caching.IsVersionCached(url, intVersion);
            
            if (bobIsExist == false)
                return false;
        }
        return true;
    }

    /// <summary>
    /// 必要なファイル数取得
    /// </summary>
    /// <returns></returns>
    public static int GetRequestFileCount()
    {
        return dictReqAssetBundleInfo.Count;
    }

    public static void AllFileDelete()
    {
    }
    
    public static void UnloadUnusedAssetBundle ()
    {
        // Unload(false) on each stored bundle frees the bundle data but keeps objects already
        // loaded from it.
        foreach (String key in dictAssetBundleRefs.Keys)
        {
            dictAssetBundleRefs[key].Unload(false);
        }
    }

    public static void SetErrorCallback(EventCallback func)
    {
        errorCallBack = func;
    }
}
