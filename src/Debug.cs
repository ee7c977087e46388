/*
 * Stands in for UnityEngine.Debug. Because this class sits in the global namespace, unqualified
 * Debug calls in other global-namespace code, such as AssetBundleManager, resolve here even with
 * using UnityEngine. Each method forwards to UnityEngine.Debug only when isDebugBuild is true, so
 * release builds get no logs, lines or breaks from these calls.
 */
using UnityEngine;

/// <summary>
/// デバッグ出力を行うクラス
/// ビルドによる出力制御を行う
/// debug版だけがUnityEngine.Debugに処理を流す
/// </summary>
public static class Debug
{
	// デバッグ処理（デバッガ起動） 
	public static void Break()
	{
		if(IsEnable())
		{
			UnityEngine.Debug.Break();
		}
	}
	
	// 通常のデバッグ処理
	public static void Log(object message)
	{
		if(IsEnable())
		{
			UnityEngine.Debug.Log(message);
		}

	}

	// 通常のデバッグ処理
	public static void Log(object message, Object context)
	{
		if(IsEnable())
		{
			UnityEngine.Debug.Log(message, context);
		}
		
	}

	// エラー情報のデバッグ情報の出力
	public static void LogError(object message)
	{
		if(IsEnable())
		{
			UnityEngine.Debug.LogError(message);
		}
	}
	
	// 警告情報をデバッグ情報に出力
	public static void LogWarning(object message)
	{
		if(IsEnable())
		{
			UnityEngine.Debug.LogWarning(message);
		}
	}

	/// <summary>
	/// Ray表示
	/// </summary>
	public static void DrawLine(Vector3 lt, Vector3 rt, Color color)
	{
		if(IsEnable())
		{
			UnityEngine.Debug.DrawLine(lt, rt, color);
		}
	}

	/// <summary>
	/// デバッグ用の処理が有効か調べる
	/// </summary>
	/// <returns></returns>
	private static bool IsEnable()
	{
		return UnityEngine.Debug.isDebugBuild;
	}
};
