/*
 * Represents a cup race record and answers two questions: how many members may enter, found
 * through a CBattleSetting lookup, and what a race's localized name is when found by its sort
 * number. Its fetcher setter overwrites freely.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class CCupRace : DescObject
{
    private static ICCupRaceFetcher mFetcher;

    public static ICCupRaceFetcher Fetcher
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

    public enum CupRaceEnum
    {
        None = 0,
        SpeciesCup = 1, //种族赛
        CareerCup = 2, //职业赛
        WeatherCup = 3, //天气赛
        RandomCup = 4,  //自定义随机赛
    }

    public int Sort { get; private set; }
    public string Icon { get; private set; }
    public CupRaceEnum Type { get; private set; }
    public int StartTimeInWeek { get; private set; }
    public int BattleSetting { get; private set; }
    public int Reserve { get; private set; }
    public int Number { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        // The three byte fields come first, then Sort as a signed 16-bit value and two 32-bit
        // ints, then Icon.
        Type = (CupRaceEnum)ios.ReadByte();
        Reserve = ios.ReadByte();
        Number = ios.ReadByte();
        Sort = ios.ReadInt16();
        StartTimeInWeek = ios.ReadInt32();
        BattleSetting = ios.ReadInt32();
        Icon = NetUtils.ReadUTF(ios);
    }

    //根据循环ID获得最大上场成员数
    public int GainMaxMember(List<int> loopIdList)
    {
        int loopId = 0;
        // Weather cups take their battle setting id from the first entry of loopIdList; an empty
        // list returns 0 and extra entries are ignored. Other cup types use BattleSetting and
        // never read the list.
        if (Type == CupRaceEnum.WeatherCup)
        {
            if (loopIdList.Count <= 0)
            {
                return 0;
            }
            loopId = loopIdList[0];
        }
        else
        {
            loopId = BattleSetting;
        }

        CBattleSetting cBattleSetting = CBattleSetting.Fetcher.GetCBattleSettingNoCopy(loopId);
        // A missing setting gives 0; otherwise the first MaxMember entry is the answer.
        if (cBattleSetting == null)
        {
            return 0;
        }
        return cBattleSetting.MaxMember[0];
    }

    /// <summary>
    /// 按赛次序号取锦标赛名,找不到时为空串
    /// </summary>
    public static string GetCupRaceNameBySort(int sort)
    {
        CCupRace c = Fetcher.GetCCupRaceBySortNoCopy(sort);
        // The stored Name is passed through LangMgr.GetText before it is returned.
        return c != null ? LangMgr.GetText(c.Name) : string.Empty;
    }
}
