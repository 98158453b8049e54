/*
 * An unset Vector3 is marked by a sentinel of three float.MinValue components, and HasValue tests
 * against it with Unity's approximate vector inequality.
 */
using UnityEngine;

public static class ClassBaseUtils
{
    /// <summary>
    /// 表示"没有值"的 Vector3
    /// </summary>
    public static Vector3 NullVector3 = new Vector3(float.MinValue, float.MinValue, float.MinValue);

    public static bool HasValue(this Vector3 v)
    {
        return v != NullVector3;
    }
}
