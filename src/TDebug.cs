/*
 * Forwards messages to Unity's Debug log at info, warning or error level; the Format variants run
 * string.Format first, and LogInEditor logs only when PlatformUtils reports the editor
 * environment.
 */
using UnityEngine;

/// <summary>
/// 日志封装,转给 UnityEngine.Debug
/// </summary>
public static class TDebug
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    public static void LogFormat(string format, params object[] args)
    {
        // string.Format throws FormatException if the format refers to more arguments than are
        // passed, before anything is logged.
        Debug.Log(string.Format(format, args));
    }

    public static void LogWarningFormat(string format, params object[] args)
    {
        Debug.LogWarning(string.Format(format, args));
    }

    public static void LogErrorFormat(string format, params object[] args)
    {
        Debug.LogError(string.Format(format, args));
    }

    /// <summary>
    /// 只在编辑器环境输出
    /// </summary>
    public static void LogInEditor(object message)
    {
        if (PlatformUtils.EnviormentTy == EnviormentType.Editor)
        {
            Debug.Log(message);
        }
    }
}
