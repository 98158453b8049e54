/// <summary>
/// 一次资源加载的句柄：Url 标识资源，ResultObjTo 取出加载结果。
/// </summary>
public class TLoader
{
    public string Url;

    private UnityEngine.Object mResultObj;

    public TLoader(string url, UnityEngine.Object resultObj)
    {
        Url = url;
        mResultObj = resultObj;
    }

    public T ResultObjTo<T>() where T : UnityEngine.Object
    {
        // The as cast returns null rather than throwing when the stored object is not a T, or when
        // none was stored.
        return mResultObj as T;
    }

    /// <summary>
    /// 资源都在内存里，没有包要卸载；已取出的对象仍可用（SubPanel.GetAsset 释放后还要取结果）。
    /// </summary>
    public void Release()
    {
    }
}
