/*
 * Loads an asset of type T from Resources at root_dir plus path, cast to T.
 */
using UnityEngine;

/// <summary>
/// ResourcesCommonの読み込み本体：RootDirの下からResourcesで読む
/// </summary>
public static partial class ResourcesCommon
{
    public static T Load<T>(string path) where T : Object
    {
        return (T)Resources.Load(root_dir + path, typeof(T));
    }
}
