/*
 * Holds one row of the race-history reward table: the match type and id, a condition parameter
 * with its configured values, the display order, the cup and ribbon icon names, and description
 * strings. All are read by Serialize after the DescObject base fields, and the Fetcher can be
 * replaced at any time.
 */
using UnityEngine;
using System.IO;
using System;

//赛事历程奖励
public class CRaceHistory : DescObject
{
    static ICRaceHistoryFetcher mFetcher;

    public static ICRaceHistoryFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            mFetcher = value;
        }
    }


	//描述
    public string[] Desc
    {
        get;
        private set;
    }
	//展示顺序
    public int Order
    {
        get;
        private set;
    }
	//赛事类型
    public int MatchType
    {
        get;
        private set;
    }
	//赛事ID
    public int MatchId
    {
        get;
        private set;
    }
	//赛事条件值
    public int ConParam
    {
        get;
        private set;
    }
	//配置值
    public int[] ConValue
    {
        get;
        private set;
    }
	//奖杯长图ICON
    public string IconCup
    {
        get;
        private set;
    }
	//绶带长图ICON
    public string IconLace
    {
        get;
        private set;
    }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // MatchType is a single byte. MatchId, ConParam and Order follow as 32-bit values, so
        // Order is read after the condition fields even though it is declared before them.
        MatchType = ios.ReadByte();
        MatchId = ios.ReadInt32();
        ConParam = ios.ReadInt32();
        Order = ios.ReadInt32();
        IconCup = NetUtils.ReadUTF(ios);
        IconLace = NetUtils.ReadUTF(ios);
        // ConValue is an Int32-width array, and Desc is a string array read last.
        ConValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Desc = NetUtils.ReadStrArray(ios);
    }
}
