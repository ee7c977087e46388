/*
 * Provides C-style helpers and a 2D float vector so ported C++ code can run as a Unity component.
 * HSVECTOR2 is a value type with componentwise arithmetic, and the methods wrap Array.Copy,
 * Unity's Random and Mathf.Abs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cppで作成したものをUnityへ移植するためのツール
/// </summary>
public class PortingFromCpp : MonoBehaviour
{
	/// <summary>
	/// Serializable lets Unity save and show this struct in inspector fields.
	/// </summary>
	[Serializable]
	public struct HSVECTOR2
	{
		public float x;
		public float y;

		public HSVECTOR2(float fx, float fy)
		{
			x = fx;
			y = fy;
		}

		public static HSVECTOR2 operator +(HSVECTOR2 v1, HSVECTOR2 v2)
		{
			return (new HSVECTOR2(
				v1.x + v2.x, v1.y + v2.y));
		}

		public static HSVECTOR2 operator -(HSVECTOR2 v1, HSVECTOR2 v2)
		{
			return (new HSVECTOR2(
				v1.x - v2.x, v1.y - v2.y));
		}

		public static HSVECTOR2 operator +(HSVECTOR2 v)
		{
			return (new HSVECTOR2(v.x, v.y));
		}


		public static HSVECTOR2 operator -(HSVECTOR2 v)
		{
			return (new HSVECTOR2(-v.x, -v.y));
		}

		public static HSVECTOR2 operator *(HSVECTOR2 v, float f)
		{
			return (new HSVECTOR2(v.x * f, v.y * f));
		}

		public static HSVECTOR2 operator /(HSVECTOR2 v, float f)
		{
			// Dividing by zero follows float rules and gives infinity or NaN instead of throwing.
			return (new HSVECTOR2(v.x / f, v.y / f));
		}
	}
	
	public void memcpy(Array buf1, Array buf2, int n) {
		// Copies the first n elements of buf2 into buf1 from index 0, with the destination first as in C.
		Array.Copy(buf2, buf1, n);
	}
	public int rand() {
		// The int overload of Range excludes its maximum, so results run from 0 to int.MaxValue -
		// 1.
		return UnityEngine.Random.Range(0, int.MaxValue);
	}
	public float abs(float f) {
		return Mathf.Abs (f);
	}
	public int abs(int f) {
		return Mathf.Abs (f);
	}
}
