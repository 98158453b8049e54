using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled list of rows. Headless every row is shown (no culling). No sub-parts: the caller names
/// the parent of the rows.
/// </summary>
public class UIScroller : MonoBehaviour
{
    public Queue<ItemIndex> _unUsedQueue = new Queue<ItemIndex>();
    public List<ItemIndex> _itemList = new List<ItemIndex>();

    /// <summary>
    /// Hides the rows of the previous Init into the pool, then calls
    /// freshItem(index) for every index; freshItem takes a row from _unUsedQueue or GetNewObj and
    /// adds it to _itemList.
    /// </summary>
    public void Init(Action<int> freshItem, int count)
    {
        // Rows of the last Init go first in the pool, so reused rows keep their order under the parent.
        ItemIndex[] rest = _unUsedQueue.ToArray();
        _unUsedQueue.Clear();
        for (int i = 0; i < _itemList.Count; i++)
        {
            ItemIndex item = _itemList[i];
            item.View.gameObject.SetActive(false);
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
    /// A new row: a copy of prefab under parent, shown; returns its UIViewBase.
    /// </summary>
    public UIViewBase GetNewObj(Transform parent, GameObject prefab)
    {
        GameObject obj = Instantiate(prefab);
        obj.transform.SetParent(parent);
        obj.SetActive(true);
        return obj.GetComponent<UIViewBase>();
    }
}
