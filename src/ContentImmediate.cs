using UnityEngine;

/// <summary>
/// Measures its content at once: the active direct children stacked top to bottom. No sub-parts.
/// </summary>
public class ContentImmediate : MonoBehaviour
{
    /// <summary>
    /// x = the widest active child, y = the active children's heights added up.
    /// </summary>
    public Vector2 GetPreferredSize()
    {
        Vector2 size = Vector2.zero;
        for (int i = 0; i < transform.childCount; i++)
        {
            RectTransform child = transform.GetChild(i) as RectTransform;
            if (child.gameObject.activeSelf)
            {
                size.x = Mathf.Max(size.x, child.sizeDelta.x);
                size.y += child.sizeDelta.y;
            }
        }
        return size;
    }
}
