/*
 * Drag cursor that shows a single icon image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragIconItem : DragCursorItemBase {
    private ViewObj mViewObj;

    public void Init(Sprite icon)
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        // overrideSprite is drawn instead of the Image's own sprite without replacing it, so the
        // prefab's assigned sprite stays underneath.
        mViewObj.Icon.overrideSprite = icon;
    }

    public class ViewObj
    {
        public Image Icon;
        public ViewObj(UIViewBase view)
        {
            Icon = view.GetCommon<Image>("Icon");
        }
    }    
}
