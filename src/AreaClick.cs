/*
 * Reports, on each mouse press or new first touch, whether it fell inside any registered
 * rectangle. RegistAreaClick reuses or adds the component on a window, stores the callback and
 * turns each RectTransform into fixed bounds in its parent's local space. Update maps the press
 * into each parent's space and tests those bounds. Bounds are captured only at registration, so a
 * rect that moves or resizes later must be registered again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Axis-aligned bounds in TargetTransParent's local space; IsContain treats both ends of each axis
/// as inside.
/// </summary>
public class AreaClickRect
{
    public float MinX;
    public float MaxX;
    public float MinY;
    public float MaxY;
    public Transform TargetTransParent;
}

public class AreaClick : MonoBehaviour
{
    private Action<bool> mIsClick;
    private AreaClickRect[] clickRectArray = new AreaClickRect[] { };

    /// <summary>
    /// Each rect needs a parent and centred anchors, because its bounds are taken as localPosition
    /// plus or minus half of sizeDelta. Example: localPosition (100, 50) with size (40, 20) gives X
    /// 80..120 and Y 40..60. A rect that fails either check ends the method with null.
    /// </summary>
    public static AreaClick RegistAreaClick(WindowBase window, Action<bool> isClick, params RectTransform[] rectTranform)
    {
        var areaClick = UIExtend.CheckAddComponent<AreaClick>(window.gameObject);
        window.SetAreaClick(areaClick);
        areaClick.enabled = true;
        areaClick.SetClickDel(isClick);

        areaClick.clickRectArray = new AreaClickRect[rectTranform.Length];
        var anchorPos = new Vector2(0.5f, 0.5f);
        for (int i = 0; i < rectTranform.Length; i++)
        {
            var rect = rectTranform[i];
            if (rect.parent == null)
            {
                Debug.LogError("rectTranform 父物体不能为空");
                return null;
            }
            if (rect.anchorMax != anchorPos || rect.anchorMin != anchorPos)
            {
                Debug.LogError("rectTransform 锚点必需居中");
                return null;
            }
            var pos = rect.localPosition;
            var size = rect.sizeDelta;
            var clickRect = new AreaClickRect
            {
                MinX = pos.x - size.x / 2,
                MaxX = pos.x + size.x / 2,
                MinY = pos.y - size.y / 2,
                MaxY = pos.y + size.y / 2,
                TargetTransParent = rect.parent,
            };
            areaClick.clickRectArray[i] = clickRect;
        }

        return areaClick;
    }

    public void SetClickDel(Action<bool> isClick)
    {
        mIsClick = isClick;
    }

    public void SetAreaClickActive(bool isActive)
    {
        enabled = isActive;
    }

    /// <summary>
    /// Clears the callback and the bounds and disables the component, so Update does nothing until
    /// RegistAreaClick runs again.
    /// </summary>
    public void RemoveRegistAreaClick()
    {
        mIsClick = null;
        clickRectArray = new AreaClickRect[] { };
        enabled = false;
    }

    private bool IsContain(AreaClickRect rect, Vector2 pos)
    {
        if (pos.x >= rect.MinX && pos.x <= rect.MaxX && pos.y >= rect.MinY && pos.y <= rect.MaxY)
        {
            return true;
        }
        return false;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            if (clickRectArray == null || clickRectArray.Length == 0)
                return;
            if (mIsClick == null)
                return;

            // The press is taken into world space through the UI camera, so each rect's parent can
            // convert it to its own local space. This lets rects under different parents be tested
            // together.
            Vector2 clickPos = UIRootMgr.Instance.MyUICam.ScreenToWorldPoint(Input.mousePosition);
            bool isClick = false;
            for (int i = 0; i < clickRectArray.Length; i++)
            {
                Vector2 curClickPos = clickRectArray[i].TargetTransParent.InverseTransformPoint(clickPos);
                if (IsContain(clickRectArray[i], curClickPos))
                {
                    isClick = true;
                    break;
                }
            }
            // Runs on every press, with false when no rect holds it, so callers can also react to
            // presses outside the areas.
            mIsClick(isClick);
        }
    }
}
