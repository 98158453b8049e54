/*
 * Keeps pooled lists of UI items built from a template object under a parent. The count-based and
 * goods-based methods grow a list by instantiating the template until it is long enough, then show
 * the first entries and hide the rest, so lists never shrink and hidden items are reused on the
 * next call. The grid overloads run the same fill and then rebuild the grid layout; GetEnableObj
 * reuses a hidden component before instantiating.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面复制工具：按模板（视图中的 Part_*）在父节点下复制出列表项，列表只增不减，复用已有项。
/// </summary>
public class TAppUtility
{
    private static TAppUtility mInstance = new TAppUtility();
    public static TAppUtility Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// 保证 list 至少有 count 项（新项复制 prefab 到 parent 下并 Init 其视图），前 count 项显示，多出的项隐藏
    /// （setActive 为调用方沿用的参数，不改变结果）
    /// </summary>
    public List<T> AddViewInstantiate<T>(List<T> list, GameObject prefab, Transform parent, int count, bool setActive = false) where T : SmallViewObj, new()
    {
        // A null list is allowed and replaced by a new one; callers must keep the returned list,
        // since that is the only reference to it.
        if (list == null)
        {
            list = new List<T>();
        }
        while (list.Count < count)
        {
            T item = new T();
            item.Init(NewView(prefab, parent));
            list.Add(item);
        }
        // With 5 existing items and count 3, nothing is created, items 0 to 2 are shown and items
        // 3 and 4 hidden; count 0 hides everything.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].View.gameObject.SetActive(i < count);
        }
        return list;
    }

    /// <summary>
    /// 父节点是网格布局时，复制后重建布局
    /// </summary>
    public List<T> AddViewInstantiate<T>(List<T> list, GameObject prefab, MGridLayoutGroup grid, int count, bool setActive = false) where T : SmallViewObj, new()
    {
        list = AddViewInstantiate(list, prefab, grid.transform, count, setActive);
        // Rebuild runs after the fill so the layout sees the new and newly hidden items.
        grid.Rebuild();
        return list;
    }

    public List<Part_ItemGoodsDrop> AddDropInstantiate(List<Part_ItemGoodsDrop> list, GameObject prefab, MGridLayoutGroup grid, List<GoodsDrop> drops, bool setActive = false)
    {
        list = AddDropInstantiate(list, prefab, grid.transform, drops, setActive);
        grid.Rebuild();
        return list;
    }

    /// <summary>
    /// 掉落道具列表：同 AddViewInstantiate，每项显示 drops 中对应的掉落
    /// </summary>
    public List<Part_ItemGoodsDrop> AddDropInstantiate(List<Part_ItemGoodsDrop> list, GameObject prefab, Transform parent, List<GoodsDrop> drops, bool setActive = false)
    {
        // The three lambdas tell the shared fill how to wrap a new view, reach an item's view and
        // show one drop on it.
        return AddGoodsInstantiate(list, prefab, parent, drops, setActive, view => { Part_ItemGoodsDrop item = new Part_ItemGoodsDrop(); item.Init(view); return item; },
            item => item.View, (item, drop) => item.InitItem(drop));
    }

    /// <summary>
    /// 带数量的道具图标列表，同 AddDropInstantiate
    /// </summary>
    public List<Part_ItemIconWithNum> AddItemInstantiate(List<Part_ItemIconWithNum> list, GameObject prefab, Transform parent, List<GoodsDrop> drops, bool setActive = false)
    {
        return AddGoodsInstantiate(list, prefab, parent, drops, setActive, view => { Part_ItemIconWithNum item = new Part_ItemIconWithNum(); item.Init(view); return item; },
            item => item.View, (item, drop) => item.InitItem(drop));
    }

    /// <summary>
    /// Goods counterpart of AddViewInstantiate: the list length follows drops.Count, and each shown
    /// item is refreshed with the drop at the same index on every call, even when it already
    /// existed.
    /// </summary>
    private List<T> AddGoodsInstantiate<T>(List<T> list, GameObject prefab, Transform parent, List<GoodsDrop> drops, bool setActive,
        System.Func<UIViewBase, T> create, System.Func<T, UIViewBase> viewOf, System.Action<T, GoodsDrop> show)
    {
        if (list == null)
        {
            list = new List<T>();
        }
        while (list.Count < drops.Count)
        {
            list.Add(create(NewView(prefab, parent)));
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (i < drops.Count)
            {
                viewOf(list[i]).gameObject.SetActive(true);
                show(list[i], drops[i]);
            }
            else
            {
                viewOf(list[i]).gameObject.SetActive(false);
            }
        }
        return list;
    }

    /// <summary>
    /// 组件列表：前 count 项显示，多出的隐藏
    /// </summary>
    public List<T> AddMonoInstantiate<T>(List<T> list, GameObject prefab, Transform parent, int count) where T : Component
    {
        if (list == null)
        {
            list = new List<T>();
        }
        while (list.Count < count)
        {
            list.Add(Object.Instantiate(prefab, parent).GetComponent<T>());
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].gameObject.SetActive(i < count);
        }
        return list;
    }

    /// <summary>
    /// 取一个隐藏着的项复用，没有就复制一个新的加入 list；setActive 时显示它
    /// </summary>
    public T GetEnableObj<T>(List<T> list, GameObject prefab, Transform parent, bool setActive) where T : Component
    {
        // Takes the first item whose own active flag is off; activeSelf ignores parents, so an
        // item under a hidden parent still counts as in use when its own flag is on.
        T obj = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].gameObject.activeSelf)
            {
                obj = list[i];
                break;
            }
        }
        if (obj == null)
        {
            obj = Object.Instantiate(prefab, parent).GetComponent<T>();
            list.Add(obj);
        }
        // Without setActive a new copy keeps the template's active state, and a reused item stays
        // hidden.
        if (setActive)
        {
            obj.gameObject.SetActive(true);
        }
        return obj;
    }

    /// <summary>
    /// 页签：选中的页签不可点（显示选中样式），其余可点
    /// </summary>
    public void SelectTabBtn(List<TextureButton> btnList, int index)
    {
        for (int i = 0; i < btnList.Count; i++)
        {
            // The selected tab is disabled so it cannot be clicked again; an index outside the
            // list enables every tab.
            btnList[i].SetEnable(i != index);
        }
    }

    public void SelectTabBtn(List<TextButton> btnList, int index)
    {
        for (int i = 0; i < btnList.Count; i++)
        {
            btnList[i].Enabled = i != index;
        }
    }

    /// <summary>
    /// Activating the copy makes it visible even when the template object is hidden.
    /// </summary>
    private static UIViewBase NewView(GameObject prefab, Transform parent)
    {
        GameObject obj = Object.Instantiate(prefab, parent);
        obj.SetActive(true);
        return obj.GetComponent<UIViewBase>();
    }
}
