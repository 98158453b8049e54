using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled list laid out in lines of maxPerLine cells. Headless every cell is shown (no culling).
/// Set by the view file: _content (the parent of the cells), maxPerLine and viewCount (visible lines).
/// </summary>
public class UIScrollerLine : MonoBehaviour
{
    public Queue<ItemIndexLine> _unUsedQueue = new Queue<ItemIndexLine>();
    public List<ItemIndexLine> _itemList = new List<ItemIndexLine>();
    public RectTransform _content;
    public int maxPerLine = 1;
    public int viewCount = 1;

    /// <summary>
    /// Hides the cells of the previous Init into the pool (calling their OnSetFalseDel), then calls
    /// freshItem(index) for every index; freshItem takes a cell from _unUsedQueue or GetNewObj and
    /// adds it to _itemList.
    /// </summary>
    public void Init(Action<int> freshItem, int count)
    {
        // Cells of the last Init go first in the pool, so reused cells keep their order under _content.
        ItemIndexLine[] rest = _unUsedQueue.ToArray();
        _unUsedQueue.Clear();
        for (int i = 0; i < _itemList.Count; i++)
        {
            ItemIndexLine item = _itemList[i];
            item.View.gameObject.SetActive(false);
            if (item.OnSetFalseDel != null)
            {
                item.OnSetFalseDel();
                item.OnSetFalseDel = null;
            }
            _unUsedQueue.Enqueue(item);
        }
        for (int i = 0; i < rest.Length; i++)
        {
            _unUsedQueue.Enqueue(rest[i]);
        }
        _itemList.Clear();

        for (int i = 0; i < count; i++)
        {
            freshItem(i);
        }
        for (int i = 0; i < _itemList.Count; i++)
        {
            _itemList[i].View.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A new cell: a copy of prefab under parent, shown; returns its UIViewBase.
    /// </summary>
    public UIViewBase GetNewObj(Transform parent, GameObject prefab)
    {
        GameObject obj = Instantiate(prefab);
        obj.transform.SetParent(parent);
        obj.SetActive(true);
        return obj.GetComponent<UIViewBase>();
    }
}
