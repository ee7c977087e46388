/*
 * Gives a subclass a lazily found, scene-wide instance of T, cached in a static field for each T.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    protected SingletonMonoBehaviour() { }

    public static T Instance
	{
		
		get
		{
			if (instance == null)
			{
				// If no T exists this stays null, and the search repeats on each access.
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance ;
		}
	}
	

	//Instanceが最終Instanceではない場合には破棄する。
	protected bool CheckInstance()
	{
		if(this == Instance)return true;
		Destroy(this.gameObject);
		return false;
	}
}
