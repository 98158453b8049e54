/*
 * Holds the player's expedition state read from a binary stream: progress, sweep count, bonus,
 * level cap, refresh time, NPC health and ids, and the saved hero lineup. EquipHeros holds slot
 * keys into HeroDic. GetEquipHeros and GetEquipHeroMaxLevel resolve those keys, the latter through
 * the player's hero inventory. GetExpeditionItem builds a summary only for the single expedition
 * id in GameConstUtils.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 远征类
/// </summary>
public class ExpeditionAccessor
{
    /// <summary>
    /// 远征进度
    /// </summary>
    public int ExpeditionProgress = 0;
    /// <summary>
    /// 装备的英雄列表
    /// </summary>
    public int[] EquipHeros = new int[0];
    /// <summary>
    /// 英雄列表
    /// </summary>
    public Dictionary<int, HeroPosItemWithHp> HeroDic = new Dictionary<int, HeroPosItemWithHp>();
    /// <summary>
    /// Npc
    /// </summary>
    public int[] NpcHp = new int[] { };
    /// <summary>
    /// 英雄增加的， 潜能加成
    /// </summary>
    public List<int> AdditionCareerList = new List<int>();
    /// <summary>
    /// 挑战等级
    /// </summary>
    public int MaxHeroLevel = 0;
    /// <summary>
    /// 下一轮开启时间
    /// </summary>
    public long NextFreshTime;
    /// <summary>
    /// NPC
    /// </summary>
    public int[] NpcList = new int[] { };

    /// <summary>
    /// 额外奖励
    /// </summary>
    public int ExpeditionAddition = 0;
    /// <summary>
    /// 扫荡次数
    /// </summary>
    public int ExpediteNum = 0;

    public bool IsInit = false;

    /// <summary>
    /// Stream order: byte progress, byte sweep count, 16-bit bonus, 16-bit level, 64-bit refresh
    /// time, then NPC health with 16-bit entries, NPC ids with 32-bit entries, and lineup slots
    /// with signed-byte entries, followed by a byte count of heroes.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        ExpeditionProgress = ios.ReadByte();
        ExpediteNum = ios.ReadByte();
        ExpeditionAddition = ios.ReadInt16();
        MaxHeroLevel = ios.ReadInt16();
        NextFreshTime = ios.ReadInt64();
        NpcHp = NetUtils.ReadArraySizeByte( ios , IntSizeEnum.Int16);
        NpcList = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        // Entries are signed bytes, while HeroDic keys are read as unsigned bytes, so a negative
        // slot never matches a hero.
        EquipHeros = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.SByte);
        HeroDic = new Dictionary<int, HeroPosItemWithHp>();
        int heroCount = ios.ReadByte();
        for (int i = 0; i < heroCount;i++ )
        {
            int key = ios.ReadByte();
            HeroPosItemWithHp item = new HeroPosItemWithHp();
            item.ReadFrom(ios, IntSizeEnum.Int32);
            // Add throws if the stream repeats a key.
            HeroDic.Add(key, item);
        }
    }

    public List<HeroPosItemWithHp> GetEquipHeros()
    {
        List<HeroPosItemWithHp> result = new List<HeroPosItemWithHp>();
        for (int i = 0; i < EquipHeros.Length; i++)
        {
            HeroPosItemWithHp posItem = null;
            int index = EquipHeros[i];
            if (HeroDic.ContainsKey(index))
            {
                posItem = HeroDic[index];
            }
            else
            {
                // A placeholder with Index -1 keeps the result aligned one-to-one with EquipHeros.
                posItem = new HeroPosItemWithHp
                {
                    Index = -1,
                    Hp = 0
                };
            }
            result.Add(posItem);
        }
        return result;
    }

    public int GetEquipHeroMaxLevel()
    {
        int result = 0;
        for (int i = 0; i < EquipHeros.Length; i++)
        {
            HeroPosItemWithHp posItem;
            HeroDic.TryGetValue(EquipHeros[i], out posItem);
            // Only heroes in HeroDic with health above 0 count; the result stays 0 if none
            // qualify.
            if (posItem != null && posItem.Hp > 0)
            {
                // The hero's level comes from the inventory entry at posItem.Index, not from the
                // expedition data.
                HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(posItem.Index);
                if (heroItem.CurLevel > result)
                {
                    result = heroItem.CurLevel;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// The accessor holds one expedition, GameConstUtils.id_expedition; only that one is open.
    /// </summary>
    public bool IsExpeditionUnlock(int expeditionIdx)
    {
        return expeditionIdx == GameConstUtils.id_expedition;
    }

    /// <summary>
    /// The accessor's state as the item of its expedition, null for any other. It counts as started
    /// once a lineup is saved, as Window_DailyActivity decides.
    /// </summary>
    public ExpeditionItem GetExpeditionItem(int expeditionIdx)
    {
        if (!IsExpeditionUnlock(expeditionIdx))
        {
            return null;
        }
        ExpeditionItem item = new ExpeditionItem();
        item.ExpediteNum = ExpediteNum;
        item.IsStart = HeroDic.Count > 0;
        return item;
    }

    public int GetNpcHp(int pos)
    {
        // A position outside NpcHp counts as full health. Example: with 3 entries, pos 3 or -1
        // gives max_battle_hp.
        if (pos < 0 || pos > NpcHp.Length - 1)
        {
            return GameConstUtils.max_battle_hp;
        }
        return NpcHp[pos];
    }
}
