/*
 * Typed wrappers that pass a path to the class's generic Load<T>. Only text assets get a fixed
 * folder prefix, while RootDir holds a root that callers can switch at run time.
 */
using UnityEngine;

public static partial class ResourcesCommon
{
    public const string DEFAULT_ROOT = "";
    public const string NOT_ASSET_BUNDLE_ROOT = "NotAssetBundle/";
    /// <summary>
    /// The setter accepts any value; ScreenMarginFiller, for example, sets it to
    /// NOT_ASSET_BUNDLE_ROOT.
    /// </summary>
    private static string root_dir = string.Empty;

	public static string RootDir{
        get{ return root_dir; }
        set{ root_dir = value; }
    }

    const string TextAssetPath = "Data/master/TextAsset/";

    public static Texture LoadTexture(string path)
    {
		return Load<Texture> (path);
	}

    public static Texture2D LoadTexture2D(string path)
    {
        return Load<Texture2D>(path);
    }

    public static GameObject LoadPrefab(string path)
    {
        return Load<GameObject>(path);
    }
    
    public static Material LoadMaterial(string path)
    {
        return Load<Material>(path);
    }

    public static Sprite LoadSprite(string path)
    {
        return Load<Sprite>(path);
    }


    //------------
    // master 
    //------------
    //テキストアセット
    public static TextAsset LoadTextAsset(string path)
    {
        // The path "foo" becomes "Data/master/TextAsset/foo", so callers pass only the part below
        // that folder.
        return Load<TextAsset>(TextAssetPath + path);
    }

    //------------
    // sound 
    //------------
    //音楽データ（OSファイル）
    public static AudioClip LoadAudioClip(string path)
    {
        return Load<AudioClip>(path);
    }

}
