using UnityEngine;

/// <summary>
/// Fits its own height to its active direct children, stacked top to bottom. No sub-parts.
/// </summary>
public class ContentParentSizeFit : MonoBehaviour
{
    public void ResetSize()
    {
        float height = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            RectTransform child = transform.GetChild(i) as RectTransform;
            if (child.gameObject.activeSelf)
            {
                height += child.sizeDelta.y;
            }
        }
        RectTransform rect = transform as RectTransform;
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
    }
}
