using UnityEngine;

/// <summary>
/// スプライトを持つオブジェクトの基底クラス（Fairyなど）
/// </summary>
public class SpriteObject : MonoBehaviour
{
}
