/*
 * Keeps its GameObject alive across scene loads when the serialized flag is ticked.
 */
using UnityEngine;

namespace Utage {
	[AddComponentMenu("Utage/Lib/Other/DontDestoryOnLoad")]
	public class DontDestoryOnLoad : MonoBehaviour {
		[SerializeField]
		bool dontDestoryOnLoad;
	
		void Awake()
		{
			if (dontDestoryOnLoad)
			{
				// Applies to the whole GameObject, not only this component.
				DontDestroyOnLoad(gameObject);
			}
		}
	}
}
