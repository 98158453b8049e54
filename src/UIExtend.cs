/*
 * Extension methods that bind callbacks to Button and TriggerButton events. Most Set methods first
 * remove every existing listener, so each call replaces rather than stacks handlers, and a null
 * callback just clears the event. The audio variants also add AudioMgr.PlayClickAudio.
 * CheckAddComponent returns a component, adding it only when absent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// UGUI组件 按钮事件扩展
/// </summary>
public static class UIExtend
{
    public static T CheckAddComponent<T>(this GameObject obj) where T : Component
    {
        // GetComponent is tried first so repeated calls never add a second T.
        T com = obj.GetComponent<T>();
        if (com == null)
        {
            com = obj.AddComponent<T>();
        }

        return com;
    }

    /// <summary>
    /// SetListener --- 原先按钮事件注册的注册函数
    /// 因与UI系统默认函数冲突修改：SetListener ---> SetOnBtnClick
    /// 之前的模块需修改:SetListener ---> SetOnClick
    /// </summary>
    /// <param name="evt"></param>
    /// <param name="del"></param>
	public static void SetListener(this Button.ButtonClickedEvent evt, UnityAction del)
    {
        evt.RemoveAllListeners();
        evt.AddListener(del);
    }

    /// <summary>
    /// Unlike SetListener, this keeps existing listeners and appends del.
    /// </summary>
    public static void AddListener(this Button.ButtonClickedEvent evt, UnityAction del)
    {
        evt.AddListener(del);
    }

    public static void SetOnClick(this Button btn, UnityAction del)
    {
        // A null button logs an error and leaves nothing registered.
        if (btn == null)
        {
            TDebug.LogError("按钮为空，注册点击事件失败");
            return;
        }
        btn.onClick.RemoveAllListeners();
        if (del != null)
        {
            btn.onClick.AddListener(del);
        }
    }

    public static void SetOnAduioClick(this Button btn, UnityAction del)
    {
        if (btn == null)
        {
            TDebug.LogError ("按钮为空，注册点击事件失败");
            return;
        }
        // Clearing happens before the null check, so passing a null del removes the click sound
        // too.
        btn.onClick.RemoveAllListeners();
        if (del != null)
        {
            // The click sound is added ahead of del here, whereas the TriggerButton audio variants
            // add it after del.
            btn.onClick.AddListener(AudioMgr.PlayClickAudio);
            btn.onClick.AddListener(del);
        } 
    }

    public static void SetOnDoubleClick(this TriggerButton btn, UnityAction del)
    {
        btn.OnDoubleClick.RemoveAllListeners();
        if (del != null)
        {
            btn.OnDoubleClick.AddListener(del);
        }
    }

    public static void SetOnAudioDoubleClick(this TriggerButton btn, UnityAction del)
    {
        btn.OnDoubleClick.RemoveAllListeners();
        if (del != null)
        {
            btn.OnDoubleClick.AddListener(del);
            btn.OnDoubleClick.AddListener(AudioMgr.PlayClickAudio);
        }
    }

    public static void SetOnClick(this TriggerButton btn, UnityAction del)
    {
        btn.OnOnceClick.RemoveAllListeners();
        if (del != null)
        {
            btn.OnOnceClick.AddListener(del);
        }
    }

    public static void SetOnLongPress(this TriggerButton btn, UnityAction longPressDel, UnityAction longPressEndDel = null)
    {
        btn.OnLongPress.RemoveAllListeners();
        if (longPressDel != null)
        {
            btn.OnLongPress.AddListener(longPressDel);
        }

        // The end event is cleared independently, so omitting longPressEndDel removes any earlier
        // end handler.
        btn.OnLongPressEnd.RemoveAllListeners();
        if (longPressEndDel != null)
        {
            btn.OnLongPressEnd.AddListener(longPressEndDel);
        }
    }

    public static void SetOnDragItem(this TriggerButton btn, UnityAction beginDragDel, UnityAction endDragDel)
    {
        // These assign delegates directly rather than adding listeners, so each call overwrites
        // the previous ones, including with null.
        btn.OnBeginDragDel = beginDragDel;
        btn.OnEndDragDel = endDragDel;
    }

    public static void SetOnDropItem(this TriggerButton btn, UnityAction<GameObject, int> onDropDel, int itemIndex, UnityAction<GameObject, int> onDragAttach = null)
    {
        btn.OnDropDel = onDropDel;
        // itemIndex is stored with the drop delegate; onDragAttach defaults to null, which clears
        // any earlier one.
        btn.OnDropItemIndex = itemIndex;
        btn.OnDragAttach = onDragAttach;
    }

    public static void SetOnAudioClick(this TriggerButton btn, UnityAction del)
    {
        btn.OnOnceClick.RemoveAllListeners();
        if (del != null)
        {
            btn.OnOnceClick.AddListener(del);
            btn.OnOnceClick.AddListener(AudioMgr.PlayClickAudio);
        }
    }
}
