// Plain stand-in of the Android Java helper for the .NET build: no Java side.
using System.IO;

/// <summary>
/// Android 的 Java 辅助接口。本程序没有 Java 端: StreamingAssets 直接按路径读文件, 包名为空
/// </summary>
public class JavaHelper
{
    private static JavaHelper mInstance;

    public static JavaHelper Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new JavaHelper();
            }
            return mInstance;
        }
    }

    public byte[] GetStreamAssets(string path)
    {
        return File.ReadAllBytes(path);
    }

    public string GetPackageName()
    {
        return string.Empty;
    }
}
