/*
 * An effect counts as finished once its GameObject is inactive, and IsOver reports exactly that.
 */
using UnityEngine;

/// <summary>
/// 会自行结束的特效：播完后隐藏自己
/// </summary>
public class DestroyGCBase : MonoBehaviour
{
    public bool IsOver()
    {
        return !gameObject.activeSelf;
    }
}
