/*
 * Holds a player's expedition state and a ranking record, both filled from a binary stream by
 * ReadFrom. ExpeditionItem keeps equipped positions in EquipHeros and per-position hero entries
 * with Hp in HeroDic. GetEquipHeros returns one entry per equipped position, and
 * GetEquipHeroMaxLevel resolves living heroes through the inventory. GetNpcHp falls back to the
 * maximum battle Hp for positions the stream did not cover.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ExpeditionItem
{
    public int ExpeditionProgress;
    public int MaxHeroLevel;
    public int ExpeditionAddition;
    public int ExpediteNum;
    public bool IsFinish;
    public bool IsStart;
    public bool IsInit;

    public int[] EquipHeros = new int[0];
    public Dictionary<int,HeroPosItemWithHp> HeroDic = new Dictionary<int, HeroPosItemWithHp>();

    public int[] NpcHp = new int[0];
    public int[] NpcList = new int[0];
    public void ReadFrom(BinaryReader ios)
    {
        ExpeditionProgress = ios.ReadByte();
        ExpediteNum = ios.ReadByte();
        ExpeditionAddition = ios.ReadInt16();
        MaxHeroLevel = ios.ReadInt16();
        IsFinish = ios.ReadBoolean();
        IsStart = ios.ReadBoolean();

        // Element widths differ per array: NpcHp entries are Int16, NpcList entries Int32 and
        // EquipHeros entries SByte, so equipped positions fall in -128..127.
        NpcHp = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int16);
        NpcList = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        EquipHeros = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.SByte);

        // The dictionary is rebuilt rather than cleared, and Add throws if the stream repeats a
        // position.
        HeroDic = new Dictionary<int, HeroPosItemWithHp>();
        int heroNum = ios.ReadByte();
        for (int i = 0; i < heroNum; i++)
        {
            int pos = ios.ReadByte();
            HeroPosItemWithHp item = new HeroPosItemWithHp();
            item.ReadFrom(ios,IntSizeEnum.Int32);
            HeroDic.Add(pos,item);
        }
    }

    /// <summary>
    /// The result lines up index for index with EquipHeros, and a position missing from HeroDic
    /// yields a placeholder with Index -1 and Hp 0. For example, EquipHeros [2, 5] with only 2 in
    /// HeroDic gives [HeroDic[2], placeholder].
    /// </summary>
    public List<HeroPosItemWithHp> GetEquipHeros()
    {
        List<HeroPosItemWithHp> heroList = new List<HeroPosItemWithHp>();
        for (int i = 0; i < EquipHeros.Length; i++)
        {
            HeroPosItemWithHp item = null;
            int pos = EquipHeros[i];
            if (HeroDic.ContainsKey(pos))
            {
                item = HeroDic[pos];
            }
            else
            {
                item = new HeroPosItemWithHp() {Index = -1,Hp = 0};
            }
            heroList.Add(item);
        }
        return heroList;
    }

    /// <summary>
    /// Takes the highest current level among equipped heroes with Hp above zero; returns 0 when
    /// none qualify. Equipped positions with no entry in HeroDic are skipped.
    /// </summary>
    public int GetEquipHeroMaxLevel()
    {
        int max = 0;
        for (int i = 0; i < EquipHeros.Length; i++)
        {
            HeroPosItemWithHp heroPosItem;
            HeroDic.TryGetValue(EquipHeros[i], out heroPosItem);
            if (heroPosItem != null && heroPosItem.Hp > 0)
            {
                HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(heroPosItem.Index);
                if (heroItem.CurLevel > max)
                {
                    max = heroItem.CurLevel;
                }
            }
        }
        return max;
    }

    /// <summary>
    /// An empty NpcHp or a position past its end reads as full Hp: with NpcHp of length 3, pos 3
    /// returns GameConstUtils.max_battle_hp while pos 2 returns NpcHp[2].
    /// </summary>
    public int GetNpcHp(int pos)
    {
        if (NpcHp.Length <= 0
            || pos > NpcHp.Length - 1)
        {
            return GameConstUtils.max_battle_hp;
        }
        return NpcHp[pos];
    }
}

public class RankPlayerWinFailEqual
{
    public int PlayerIdx;
    public int WinRound;
    public int EqualRound;
    public int FailRound;

    /// <summary>
    /// Reads PlayerIdx as Int32, then WinRound, EqualRound and FailRound as Int16 each.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        PlayerIdx = ios.ReadInt32();
        WinRound = ios.ReadInt16();
        EqualRound = ios.ReadInt16();
        FailRound = ios.ReadInt16();
    }
}
