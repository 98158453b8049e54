/*
 * Base for main UI managers: empty virtual hooks _Init and ShowMainUI, a hidden GameObject list,
 * and init, which makes the RectTransform fill its anchors.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseMainUIMgr : MonoBehaviour
{
    [HideInInspector]
    public List<GameObject> m_RefList = new List<GameObject>();


    public virtual void _Init()
    {
    }

    //设置边界框
    protected void init()
    {
        this.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        this.GetComponent<RectTransform>().offsetMin = Vector2.zero;
    }

    //界面恢复
    public virtual void ShowMainUI()
    {
    }
}
