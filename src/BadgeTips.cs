/*
 * Shows or hides a red badge image kept as a child named BadgeTips. The badge is created on first
 * use and found by name afterwards, so repeated calls reuse one badge and never add a second.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红点：在按钮下放一个名为 BadgeTips 的红点图片
/// </summary>
public static class BadgeTips
{
    private const string BADGE_NAME = "BadgeTips";

    public static void SetBadgeView(Transform trans, int x, int y = 0)
    {
        Transform badge = FindBadge(trans);
        if (badge == null)
        {
            GameObject obj = new GameObject(BADGE_NAME);
            obj.AddComponent<Image>().color = Color.red;
            badge = obj.transform;
            // Passing false keeps the new badge's local transform relative to the button instead
            // of preserving its world position.
            badge.SetParent(trans, false);
        }
        badge.localPosition = new Vector3(x, y, 0);
        badge.gameObject.SetActive(true);
    }

    /// <summary>
    /// 放在按钮的边上：Up 为上边，Right 为右边
    /// </summary>
    public static void SetBadgeView(Transform trans, BadgeTipType side1, BadgeTipType side2)
    {
        // Half the size puts the badge on an edge when the button's pivot is centred. For example,
        // a 200x80 button with Up and Right gives (100, 40).
        Vector2 half = ((RectTransform)trans).sizeDelta / 2;
        // Either argument may name a side. Passing Up twice leaves x at 0.
        int x = side1 == BadgeTipType.Right || side2 == BadgeTipType.Right ? (int)half.x : 0;
        int y = side1 == BadgeTipType.Up || side2 == BadgeTipType.Up ? (int)half.y : 0;
        SetBadgeView(trans, x, y);
    }

    public static void SetBadgeViewFalse(Transform trans)
    {
        // Does nothing if no badge was ever created under this button.
        Transform badge = FindBadge(trans);
        if (badge != null)
        {
            badge.gameObject.SetActive(false);
        }
    }

    private static Transform FindBadge(Transform trans)
    {
        // Only direct children are searched, and the first match wins.
        for (int i = 0; i < trans.childCount; i++)
        {
            if (trans.GetChild(i).name == BADGE_NAME)
            {
                return trans.GetChild(i);
            }
        }
        return null;
    }
}
