/*
 * Loads views, text assets and config tables straight from files under Assets/Bundles. The Assets
 * root is found lazily by walking up directories. Synchronous loading wraps the result in a
 * TLoader keyed by bundle/asset. The async variant only calls the synchronous one and invokes its
 * callback at once. LoadGameData feeds each .bytes file in the game-data folder to ConfigHelper in
 * sorted order.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// 资源加载（IAssetLoader）：资源都在 Assets/Bundles/&lt;包名&gt;/ 下。
/// 包名 = BundleType 成员名的小写（如 windowbundle、gamedatabundle、illegaltext），见 GetBundleName。
/// 视图（GameObject）：&lt;资源名&gt;.txt，ViewFile 格式；文本资源（TextAsset）：&lt;资源名&gt;.txt，没有时 &lt;资源名&gt;.bytes；
/// 配置表：gamedatabundle/&lt;TUtils.MDEncode(表名)&gt;.bytes（同目录的其他文件是可读的源，不加载）。
/// </summary>
public class AssetsLoader : IAssetLoader
{
    private static string mAssetsRoot;

    /// <summary>
    /// Assets 目录；默认从当前目录或程序目录向上找到的第一个 Assets 目录
    /// </summary>
    public static string AssetsRoot
    {
        get
        {
            // The search runs only on first access. Assigning AssetsRoot beforehand skips it, and
            // assigning null makes the next read search again.
            if (mAssetsRoot == null)
            {
                mAssetsRoot = FindAssetsRoot();
            }
            return mAssetsRoot;
        }
        set { mAssetsRoot = value; }
    }

    private static AssetsLoader mInstance;
    public static AssetsLoader Instance
    {
        get
        {
            // Created and initialised lazily on first access.
            if (mInstance == null)
            {
                mInstance = new AssetsLoader();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    public static string GetBundleName(BundleType bundleType)
    {
        // ToLowerInvariant keeps folder names independent of the current culture, e.g.
        // GameDataBundle becomes gamedatabundle.
        return bundleType.ToString().ToLowerInvariant();
    }

    public void Init()
    {
    }

    public TLoader LoadAssetSync(string bundleName, string assetName)
    {
        return LoadAssetSync(bundleName, assetName, typeof(TextAsset));
    }

    /// <summary>
    /// ty 为 GameObject 时加载视图（prefab，需 Instantiate），否则加载 TextAsset；缺文件时记错误并返回 null
    /// </summary>
    public TLoader LoadAssetSync(string bundleName, string assetName, Type ty)
    {
        string path = Path.Combine(AssetsRoot, "Bundles", bundleName, assetName + ".txt");
        // Views only ever load from .txt. Other types fall back to .bytes when no .txt exists.
        if (!File.Exists(path) && ty != typeof(GameObject))
        {
            path = Path.ChangeExtension(path, ".bytes");
        }
        // After the fallback this tests the .bytes path, so a missing text asset logs the .bytes
        // path.
        if (!File.Exists(path))
        {
            TDebug.LogError("缺少资源:" + path);
            return null;
        }
        UnityEngine.Object obj;
        if (ty == typeof(GameObject))
        {
            obj = ViewFile.Load(path);
        }
        else
        {
            obj = new TextAsset(assetName, File.ReadAllBytes(path));
        }
        // The loader key joins the bundle and asset names with a slash.
        return new TLoader(bundleName + "/" + assetName, obj);
    }

    /// <summary>
    /// 文件都在本地：立即加载并回调
    /// </summary>
    public TLoader LoadObjAsync(string bundleName, string assetName, Type ty, Action<TLoader> del)
    {
        TLoader loader = LoadAssetSync(bundleName, assetName, ty);
        // The callback runs synchronously before returning, and receives null when the file is
        // missing.
        if (del != null)
        {
            del(loader);
        }
        return loader;
    }

    public IEnumerator LoadAsyncUpdate()
    {
        // Nothing is ever pending, so this coroutine ends immediately.
        yield break;
    }

    /// <summary>
    /// 把游戏数据包中的每张配置表读进 ConfigHelper
    /// </summary>
    public static void LoadGameData()
    {
        string dir = Path.Combine(AssetsRoot, "Bundles", GetBundleName(BundleType.GameDataBundle));
        if (!Directory.Exists(dir))
        {
            TDebug.LogError("缺少游戏数据目录:" + dir);
            return;
        }
        string[] files = Directory.GetFiles(dir, "*.bytes");
        // Ordinal sorting fixes the table load order, independent of file-system enumeration order
        // and culture.
        Array.Sort(files, StringComparer.Ordinal);
        for (int i = 0; i < files.Length; i++)
        {
            // The file name without its extension is the table key. The using block closes each
            // file after ConfigHelper has read it.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(files[i])))
            {
                ConfigHelper.Instance.Init(Path.GetFileNameWithoutExtension(files[i]), reader);
            }
        }
    }

    /// <summary>
    /// 配置表为空时调用：只记错误（游戏数据随包发布，重新加载也不会变）
    /// </summary>
    public static void ResetWhenMissGameData()
    {
        TDebug.LogError("游戏数据缺失，配置表为空");
    }

    private static string FindAssetsRoot()
    {
        // Searches upward from the working directory first, then from the program directory, and
        // returns the first Assets folder found.
        string[] starts = new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory };
        for (int i = 0; i < starts.Length; i++)
        {
            for (DirectoryInfo dir = new DirectoryInfo(starts[i]); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "Assets");
                if (Directory.Exists(path))
                {
                    return path;
                }
            }
        }
        // If no Assets folder is found, this path is returned even though it does not exist, so
        // later loads log missing files or a missing directory.
        return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
    }
}
