/*
 * Provides a shared singleton for asset loading: sprite parts come back as blank textures wrapped
 * in a TLoader, and text assets are loaded synchronously and handed out after their loader is
 * released.
 */
using UnityEngine;

/// <summary>
/// 共享资源加载
/// </summary>
public class SharedAsset
{
    private static SharedAsset mInstance = new SharedAsset();
    public static SharedAsset Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// 图片（美术占位）：按名字给一张空白贴图
    /// </summary>
    public TLoader LoadSpritePart<T>(string name) where T : Texture
    {
        Texture2D tex = new Texture2D(1, 1);
        tex.name = name;
        return new TLoader(AssetsLoader.GetBundleName(BundleType.SpritePartBundle) + "/" + name, tex);
    }

    /// <summary>
    /// 同步加载一个文本资源，取出后立即释放加载器
    /// </summary>
    public Object LoadAssetSyncObj_ImmediateRelease(BundleType bundleType, string assetName)
    {
        TLoader loader = AssetsLoader.Instance.LoadAssetSync(AssetsLoader.GetBundleName(bundleType), assetName, typeof(TextAsset));
        if (loader == null)
        {
            return null;
        }
        Object obj = loader.ResultObjTo<Object>();
        // The object is taken out before Release, and TLoader.Release does nothing, so the
        // returned asset stays usable.
        loader.Release();
        return obj;
    }
}
