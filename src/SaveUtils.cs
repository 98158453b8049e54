/*
 * Keeps PlayerPrefs entries separate per player: every method rewrites its key through
 * GetPlayerKey before calling the matching PlayerPrefs method.
 */
using UnityEngine;

/// <summary>
/// 按玩家区分的本地存储:键后加 "_玩家id";保存到磁盘由调用者 PlayerPrefs.Save()
/// </summary>
public static class SaveUtils
{
    private static string GetPlayerKey(string key)
    {
        // Key "bgm" for player index 12 becomes "bgm_12"; the index is read on each call, so
        // switching player switches entries.
        return string.Format("{0}_{1}", key, PlayerPrefsBridge.Instance.PlayerData.PlayerIdx);
    }

    public static string GetStringInPlayer(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(GetPlayerKey(key), defaultValue);
    }

    public static void SetStringInPlayer(string key, string value)
    {
        PlayerPrefs.SetString(GetPlayerKey(key), value);
    }

    public static bool HasKeyInPlayer(string key)
    {
        return PlayerPrefs.HasKey(GetPlayerKey(key));
    }

    public static void DeleteKeyInPlayer(string key)
    {
        PlayerPrefs.DeleteKey(GetPlayerKey(key));
    }
}
