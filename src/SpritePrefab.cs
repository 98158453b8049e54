/*
 * Builds a new Sprite from the requested name on every call.
 */
using UnityEngine;

/// <summary>
/// 图集。美术是占位：按名字给空白精灵。
/// </summary>
public class SpritePrefab : MonoBehaviour
{
    public Sprite GetSprite(string spriteName)
    {
        return new Sprite(spriteName);
    }
}
