/*
 * Holds the progress entries for each race, read from a stream, and answers queries on them:
 * whether any entry's end time has passed, the entry for a given race type and group, and all
 * entries of one type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 比赛进度数据结构
/// </summary>
public class RaceProgressAccessor {
    public bool IsInit = false;//是否初始化

    public List<RaceProgressElem> ProgressList = new List<RaceProgressElem>();//比赛进度列表-1为比赛没有开始
    public void ReadFrom(BinaryReader ios) {
        // The count is a single byte and the list is replaced on every read.
        int raceLength = ios.ReadByte();
        ProgressList = new List<RaceProgressElem>();
        for (int i = 0; i < raceLength; i++) {
            RaceProgressElem item = new RaceProgressElem();
            item.ReadFrom(ios);
            ProgressList.Add(item);
        }
    }

    /// <summary>
    /// 是否需要刷新
    /// </summary>
    public bool IsRefresh()
    {
        long now = AppTimer.CurTimeStampMsSecond;
        // Returns true as soon as any one entry has ended. An empty list returns false.
        for (int i = 0; i < ProgressList.Count; i++)
        {
            if (now > ProgressList[i].EndTime)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取比赛进度项
    /// </summary>
    public RaceProgressElem GetProressElem(RaceEnum raceEnum, int raceSort) {
        // The first match wins. When nothing matches the result is null, so callers must check for
        // it.
        for (int i = 0; i < ProgressList.Count; i++) {
            if (ProgressList[i].RaceType == raceEnum && ProgressList[i].RaceSort == raceSort) {
                return ProgressList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取当前比赛项列表
    /// </summary>
    public List<RaceProgressElem> GetProgressElemList(RaceEnum type)
    {
        // A new list is built on each call, in stream order, and is empty when no entry matches.
        List<RaceProgressElem> playingList = new List<RaceProgressElem>();
        for (int i = 0; i < ProgressList.Count; i++)
        {
            if (ProgressList[i].RaceType == type)
            {
                playingList.Add(ProgressList[i]);
            }
        }
        return playingList;
    }

}
/// <summary>
/// 比赛进度
/// </summary>
public class RaceProgressElem 
{
    public RaceEnum RaceType;//比赛类型
    public int RaceSort;//比赛分组
    public int Session;//比赛场次》=0 默认已经结束了(分三种：排位赛-场次，四大门派--1，两大坛--2)
    public List<int> CurSessionParam = new List<int>();//参数1，场次Idx，有可能是NPC有可能是玩家 五个英雄加一个预留位
    public List<int> NextSessionParam = new List<int>();//参数2，场次Idx，可能为空
    public long OpenTime;//开始竞技时间
    public long CompeteEndTime;// 竞技结束时间
    /// <summary>
    /// IsRefresh compares this value against the current millisecond timestamp.
    /// </summary>
    public long EndTime;//本次分组结束时间
    /// <summary>
    /// Stream order: type byte, sort int32, session int32, three int64 times, then two lists, each
    /// with a byte count and int32 elements.
    /// </summary>
    public void ReadFrom(BinaryReader ios) {
        RaceType = (RaceEnum)ios.ReadByte();
        RaceSort = ios.ReadInt32();
        Session = ios.ReadInt32();
        OpenTime = ios.ReadInt64();
        CompeteEndTime = ios.ReadInt64();
        EndTime = ios.ReadInt64();
        CurSessionParam = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
        NextSessionParam = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
    }

}
