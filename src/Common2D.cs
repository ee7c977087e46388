/*
 * Static 2D helpers. Touch picking converts the mouse position through the main camera into world
 * space and asks Physics2D for the collider at that point. Most other helpers work on a parent's
 * direct children through the list GetChild builds, and the alpha and colour setters recurse to
 * every descendant. The rest are small local position, scale and rectangle helpers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 2D表示用の共通処理（タッチ判定、子オブジェクト、位置・スケール・色）
/// </summary>
public class Common2D
{
	/// <summary>
	/// タッチ位置にあるコライダーのオブジェクト。なければnull
	/// </summary>
	public static GameObject GetTouchObject()
	{
		// Storing the result in a Vector2 drops z, so the hit test is in the XY plane. One
		// collider comes back even when several overlap.
		Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2D collider = Physics2D.OverlapPoint(point);
		if (collider == null)
		{
			return null;
		}
		return collider.gameObject;
	}

	/// <summary>
	/// タッチ位置にあるオブジェクトの名前。なければ"null"
	/// </summary>
	public static string GetTouchObjectName()
	{
		GameObject touch_object = GetTouchObject();
		if (touch_object == null)
		{
			// The string "null" lets callers compare names with == without a null check. An object
			// actually named "null" looks the same as a miss.
			return "null";
		}
		return touch_object.name;
	}

	/// <summary>
	/// 直下の子オブジェクトのリスト
	/// </summary>
	public static List<Transform> GetChild(GameObject parent)
	{
		// The children are copied into a list first, so callers can destroy or reparent them while
		// looping.
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			children.Add(parent.transform.GetChild(i));
		}
		return children;
	}

	/// <summary>
	/// 直下の子オブジェクトすべてにコンポーネントを追加する
	/// </summary>
	public static void AddComponentChild<T>(GameObject parent) where T : Component
	{
		foreach (Transform child in GetChild(parent))
		{
			child.gameObject.AddComponent<T>();
		}
	}

	/// <summary>
	/// 直下の子オブジェクトをすべて破棄する
	/// </summary>
	public static void DestroyChildlen(GameObject parent)
	{
		foreach (Transform child in GetChild(parent))
		{
			// Object.Destroy takes effect at the end of the frame, so the children still count in
			// childCount until then.
			Object.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// 直下の子オブジェクトのコンポーネントを破棄する
	/// </summary>
	public static void DestroyComponentChild<T>(GameObject parent) where T : Component
	{
		foreach (Transform child in GetChild(parent))
		{
			T component = child.GetComponent<T>();
			if (component != null)
			{
				Object.Destroy(component);
			}
		}
	}

	/// <summary>
	/// childをparentの子にしてローカル座標をposにする
	/// </summary>
	public static void SetParentToObject(GameObject parent, GameObject child, Vector3 pos)
	{
		// Assigning parent keeps the world position, and setting localPosition afterwards places
		// the child at pos relative to the parent.
		child.transform.parent = parent.transform;
		child.transform.localPosition = pos;
	}

	public static void SetPositionX(GameObject obj, float pos_x)
	{
		Vector3 pos = obj.transform.localPosition;
		pos.x = pos_x;
		obj.transform.localPosition = pos;
	}

	public static void SetScale(GameObject obj, float x, float y, float z)
	{
		obj.transform.localScale = new Vector3(x, y, z);
	}

	public static void SetScaleX(GameObject obj, float x)
	{
		Vector3 scale = obj.transform.localScale;
		scale.x = x;
		obj.transform.localScale = scale;
	}

	public static void SetScaleY(GameObject obj, float y)
	{
		Vector3 scale = obj.transform.localScale;
		scale.y = y;
		obj.transform.localScale = scale;
	}

	/// <summary>
	/// 子孫オブジェクトすべてのマテリアルのアルファ値を変える
	/// </summary>
	public static void SetChildMeterialAlpha(GameObject parent, float alpha)
	{
		// Recursing into each child reaches every descendant, but the parent's own renderer is
		// left unchanged.
		foreach (Transform child in GetChild(parent))
		{
			Renderer renderer = child.GetComponent<Renderer>();
			if (renderer != null)
			{
				Color color = renderer.material.color;
				color.a = alpha;
				renderer.material.color = color;
			}
			SetChildMeterialAlpha(child.gameObject, alpha);
		}
	}

	/// <summary>
	/// 子孫オブジェクトすべてのスプライトの色を変える
	/// </summary>
	public static void SetChildSpriteColor(GameObject parent, Color color)
	{
		foreach (Transform child in GetChild(parent))
		{
			SpriteRenderer sprite = child.GetComponent<SpriteRenderer>();
			if (sprite != null)
			{
				sprite.color = color;
			}
			SetChildSpriteColor(child.gameObject, color);
		}
	}

	/// <summary>
	/// 座標が矩形の中にあるか
	/// </summary>
	public static bool CheckPointToRect(Vector2 point, Rect rect)
	{
		// Edges are inclusive: rect (0,0,10,5) contains (10,5) but not (10.1,5).
		return point.x >= rect.x && point.x <= rect.x + rect.width
			&& point.y >= rect.y && point.y <= rect.y + rect.height;
	}
}
