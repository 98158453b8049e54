/*
 * Hides its object in the first Update after activation, so each effect shows for about one frame.
 */
using UnityEngine;

/// <summary>
/// 帧动画特效。帧图是美术占位（没有帧）：显示一帧后就播完隐藏。
/// </summary>
public class PlayFramePrefab : DestroyGCBase
{
    public Transform MyTrans
    {
        get { return transform; }
    }

    private void Update()
    {
        gameObject.SetActive(false);
    }
}
