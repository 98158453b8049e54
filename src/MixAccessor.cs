/*
 * Holds daily counters read from a stream (ads watched, stamina purchases, sign-in flag, next
 * refresh time) and works out how many stamina exchanges remain.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 杂项数据管理 
/// </summary>
public class MixAccessor
{
    public int PlayAdsNum= 0;// 当天看广告的次数 0
    public bool IsSigned = false ;// 是否签到 false
    public int ExchangeStaminaNum = 0; //今天购买体力次数 0
    public long NextRefreshTime = 0; // 0
    public bool IsInit = false;
    /// <summary>
    /// Stream order: ad count byte, exchange count byte, signed bool, refresh time int64.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        PlayAdsNum = ios.ReadByte();
        ExchangeStaminaNum = ios.ReadByte();
        IsSigned = ios.ReadBoolean();
        NextRefreshTime = ios.ReadInt64();
    }
    public int GetRemainExchangeNum(bool isVip)
    {
        int maxNum;
        // The cap is picked from the player's VIP state in PlayerPrefsBridge.
        if (PlayerPrefsBridge.Instance.PlayerData.IsVip())
        {
            maxNum = GameConstUtils.num_exchange_stamina_vip;
        }
        else {
            maxNum = GameConstUtils.num_exchange_stamina;
        }
        // With a cap of 5 and 7 used, the result is clamped to 0 instead of -2.
        return Mathf.Max(0,maxNum - ExchangeStaminaNum);
    }
}
