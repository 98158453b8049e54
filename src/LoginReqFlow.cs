/*
 * Holds plain data types for the login and server-list responses, plus static state for choosing a
 * server. GetCurServer picks the current server from ServerList: a fixed-name entry first, then
 * the region id saved in PlayerPrefs, then a recommended entry, then the first entry. SetCurServer
 * saves the region id that later calls read back. The gateway host and port are static fields that
 * these methods only return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HttpsRegionInfoMsg
{
    public List<ServerArea> regionInfo = new List<ServerArea>();
}

public class HttpsLoginMsg
{
    public int port = 0;
    public string host = string.Empty;
    public string token = string.Empty;
}

public class HttpsSmsCodeMsg
{
    public int sentSeq;
}
public class HttpsFindAccountMsg
{
    public List<string> AccountList = new List<string>();
}

public class ServerAreaInfo
{
    public enum RegionStatus
    {
        NoOpen = 0,     // 未开启
        Recommend = 1,  // 推荐
        CanEnter = 2,   // 可进入
        Full = 3,       // 拥挤
        Maintenance = 4,    // 维护中
    }

    /// <summary>
    /// These statics are shared by every caller. ServerList must be filled before GetCurServer can
    /// return anything other than null.
    /// </summary>
    public static List<ServerArea> ServerList = new List<ServerArea>();
    public static string CurServerHost;
    public static int CurServerPort;

    /// <summary>
    /// Returns null on an empty list. The loop stops at the saved region, so a Recommend entry
    /// counts only if it comes before that match. With no match, the last Recommend entry wins,
    /// otherwise entry 0. For example, in [A(Recommend), B(Recommend)] with no saved region, the
    /// result is B.
    /// </summary>
    public static ServerArea GetCurServer()
    {
        if (ServerList.Count <= 0)
        {
            return null;
        }

        for (int i = 0; i < ServerList.Count; i++)
        {
            if (ServerList[i].name == "ZSGamePlatform")
            {
                return ServerList[i];
            }
        }

        // If no region was ever saved, the default of -1 is used and can match only a regionId of
        // -1.
        int curId = PlayerPrefs.GetInt("CurRegionId", -1);
        ServerArea recommed = null;
        ServerArea ret = null;
        for (int i = 0; i < ServerList.Count; i++)
        {
            if (ServerList[i].regionId == curId)
            {
                ret = ServerList[i];
                break;
            }
            if (ServerList[i].GetEnterStatus() == RegionStatus.Recommend)
            {
                recommed = ServerList[i];
            }
        }

        if (ret == null)
        {
            if (recommed != null)
            {
                ret = recommed;
            }
            else
            {
                ret = ServerList[0];
            }
        }

        return ret;
    }

    /// <summary>
    /// The three TryGet helpers call GetCurServer each time and return 1, 1 or "unknown" when no
    /// server is available.
    /// </summary>
    public static int TryGetCurServerIdx()
    {
        ServerArea info = GetCurServer();
        if (info == null)
        {
            return 1;
        }
        return info.serverId;
    }

    public static string TryGetCurServerName()
    {
        ServerArea info = GetCurServer();
        if (info == null)
        {
            return "unknown";
        }
        return info.name;
    }

    public static int TryGetCurServerRegion()
    {
        ServerArea info = GetCurServer();
        if (info == null)
        {
            return 1;
        }
        return info.regionId;
    }

    public static void SetCurServer(int curRegionId)
    {
        // Save writes the preference at once, so the choice outlasts a restart and the next
        // GetCurServer call reads it.
        PlayerPrefs.SetInt("CurRegionId", curRegionId);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 获取大区的网关端口
    /// </summary>
    /// <returns></returns>
    public static int GetGateServPort()
    {
        // This returns whatever was last stored in CurServerPort, which is 0 until assigned.
        // CurServerHost likewise stays null until assigned.
        return CurServerPort;
    }

    /// <summary>
    /// 获取大区的网关IP
    /// </summary>
    /// <returns></returns>
    public static string GetGateServHost()
    {
        return CurServerHost;
    }

}

public class ServerArea
{
    public int serverId; //服务器ID
    public string name;
    public int status;
    public int regionId;

    /// <summary>
    /// This is a plain cast with no range check, so a status outside 0–4 gives an unnamed enum
    /// value.
    /// </summary>
    public ServerAreaInfo.RegionStatus GetEnterStatus()
    {
        return (ServerAreaInfo.RegionStatus)status;
    }
}
public class PassPortHostArea
{
    public int Idx;
    public int Port;
    public string Host;
}

public class OpenPackageStore
{
    public string Name;
    public string Url;
}
