/*
 * Holds the client-side record of one player: currency counters, timestamps, login token, guide
 * progress, and TBigInteger bit sets for collection unlocks and decorations. IsVip compares the
 * VIP expiry with the current millisecond timestamp. GetAge counts whole days since the birth
 * timestamp. The static CombinePromMap merges two attribute maps by summing the values of shared
 * keys.
 */
using UnityEngine;
using System.Collections.Generic;

[HideInInspector]
public sealed class GamePlayer
{
    public enum WealthType
    {
        None = 0,
        Gold = 1,
        Diamond = 2,
        Potentail = 3,
        Stamina = 4,
        SeasonPoint = 5,
    }
    
    public Eint PlayerIdx = 0;///<'玩家id
    public string Name = null;///<'玩家名称
    public Eint Gold = 0;///<'金币
    public Eint Diamond = 0;///<'钻石
    public Eint Potential = 0;///<'潜能
    public Eint GoodsChatNum = 0;///<'物品商店更新次数
    public long BirthTime = 0;///<玩家的出生时间戳
    public long VipTime = 0;///<显示为正常时间差,单位为ms
    public string LoginToken = string.Empty;///<玩家的登录token，重新登陆验证用
    public long FinishGuideStep = 0;///<新手引导步骤
    public int MobileMonth = 0;///<天赋移动点次数
    public int RechargeFlag = 0;//1.买过首充；2.领过首充
    public int PlayAdsNum = 0;//已播广告次数
    public int LastRechargeDiamond = 0;//最近充值钻石数
    public int FirstChargeState = 0;//首充状态(SnapshotPlayer同步)

    public bool IsBookCareerInit = false;///<图鉴出生要初始化
    public Dictionary<int, TBigInteger> BookCareerBinaryDic = new Dictionary<int, TBigInteger>();///<图鉴出生男女二进制

    public bool IsBookEventInit = false;///<图鉴事件要初始化
    public TBigInteger BookEventBinary = new TBigInteger();///<图鉴事件二进制

    //----勋章图鉴----
    public bool IsMedalInit = false;///<勋章设置为true
    public TBigInteger MedalBinary = new TBigInteger();///<勋章二进度
    public int CurMedalIdx = 0;//当前位置

    public TBigInteger DecorateBinary = new TBigInteger();//武馆装饰物二进制
    public TBigInteger EquipedDecorateBinary = new TBigInteger();//已拥有和装备的二进制
    public Dictionary<int, long> DecorateOwnTimeDic = new Dictionary<int, long>();//装饰物到期时间

    public int BookEvent = 0;///<'图鉴事件，对应填写跳转的图鉴事件节点ID
    
    /// <summary>
    /// Editor builds always count as VIP. Otherwise VIP holds while VipTime is at or after the
    /// current time in ms, so an expiry exactly equal to now still counts.
    /// </summary>
    public bool IsVip()
    {
        if (PlatformUtils.EnviormentTy == EnviormentType.Editor)
        {
            return true;
        }
        if (VipTime >= AppTimer.CurTimeStampMsSecond)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Builds a new dictionary and only reads the two inputs. For example, {Attack:3} and
    /// {Attack:2, Hp:5} give {Attack:5, Hp:5}.
    /// </summary>
    public static Dictionary<PromType, int> CombinePromMap(Dictionary<PromType, int> temp1, Dictionary<PromType, int> temp2)
    {
        Dictionary<PromType, int> dic = new Dictionary<PromType, int>();
        foreach (KeyValuePair<PromType, int> pair in temp1)
        {
            dic.Add(pair.Key, pair.Value);
        }
        foreach (KeyValuePair<PromType, int> pair in temp2)
        {
            if (dic.ContainsKey(pair.Key))
            {
                dic[pair.Key] += temp2[pair.Key];
            }
            else
            {
                dic.Add(pair.Key, pair.Value);
            }
        }
        return dic;
    }

    public int GetAge()
    {
        // A day is 86,400,000 ms, and integer division drops the partial day. For example, 36
        // hours after BirthTime is 129,600,000 / 86,400,000 = 1, so the age is 17.
        int elapsedDays = (int)((AppTimer.CurTimeStampMsSecond - BirthTime) / 86400000L);
        int age = 16 + elapsedDays;
        return age;
    }
}
