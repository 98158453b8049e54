using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The row pool of UIScroller and UIScrollerLine. Headless every row is shown (no culling).
/// </summary>
public abstract class UIScrollerPool<T> : MonoBehaviour
{
    public Queue<T> _unUsedQueue = new Queue<T>();
    public List<T> _itemList = new List<T>();

    protected abstract UIViewBase ViewOf(T item);

    /// <summary>
    /// A row of the last Init goes back to the pool.
    /// </summary>
    protected virtual void OnPooled(T item)
    {
    }

    /// <summary>
    /// Hides the rows of the previous Init into the pool, then calls
    /// freshItem(index) for every index; freshItem takes a row from _unUsedQueue or GetNewObj and
    /// adds it to _itemList.
    /// </summary>
    public void Init(Action<int> freshItem, int count)
    {
        // Rows of the last Init go first in the pool, so reused rows keep their order under the parent.
        T[] rest = _unUsedQueue.ToArray();
        _unUsedQueue.Clear();
        for (int i = 0; i < _itemList.Count; i++)
        {
            T item = _itemList[i];
            ViewOf(item).gameObject.SetActive(false);
            OnPooled(item);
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
            ViewOf(_itemList[i]).gameObject.SetActive(true);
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
