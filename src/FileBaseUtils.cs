using UnityEngine;

public static class FileBaseUtils
{
    /// <summary>
    /// StreamingAssets 下文件的读取路径,dir 以 "/" 开头和结尾
    /// </summary>
    public static string StreamingAssetsPathReadPath(string dir, string file)
    {
        return Application.streamingAssetsPath + dir + file;
    }
}
