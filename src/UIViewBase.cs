using UnityEngine;

/// <summary>
/// 界面视图：窗口、面板和 Part_* 模板的根上都挂一个。GetCommon 在本视图的子孙中按名字找控件；
/// 自带 UIViewBase 的子物体是另一个视图，只能按它的名字找到它本身，不进入其内部；视图的根按自己的名字也能找到。
/// </summary>
public class UIViewBase : MonoBehaviour
{
    public T GetCommon<T>(string name) where T : class
    {
        // 美术资源是占位：精灵和材质只要名字
        if (typeof(T) == typeof(Sprite))
        {
            // Sprites and materials are not looked up. Each call creates a new object carrying
            // only the name.
            return new Sprite(name) as T;
        }
        if (typeof(T) == typeof(Material))
        {
            return new Material(name) as T;
        }

        // 视图也能按自己的名字（复制出的不带 "(Clone)"）找到自己
        Transform found = gameObject.name.Replace("(Clone)", "") == name ? transform : Find(transform, name);
        if (found == null)
        {
            TDebug.LogError(string.Format("视图 {0} 中没有 {1}", gameObject.name, name));
            return null;
        }
        if (typeof(T) == typeof(GameObject))
        {
            return found.gameObject as T;
        }
        T com = found.GetComponent<T>();
        if (com == null)
        {
            TDebug.LogError(string.Format("视图 {0} 的 {1} 上没有 {2}", gameObject.name, name, typeof(T).Name));
        }
        return com;
    }

    private static Transform Find(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            // Depth-first search in child order. The first match wins, and later objects with the
            // same name are unreachable.
            if (child.name == name)
            {
                return child;
            }
            // A nested view can be matched by its own name, but its children are not searched.
            if (child.GetComponent<UIViewBase>() == null)
            {
                Transform found = Find(child, name);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }
}
