/*
 * Wraps a hero's table record for battle use. It adds an optional level row, a current HP value,
 * and lists of active spell effects. The level row is looked up only for a positive level in
 * FreshBaseHero, or a nonzero level in SetLevel. GetHp adds the row's HP bonus to the base HP, and
 * ResetHpMp seeds CurHp from BattleHp when that is set. Buffs are added with AddBuff, counted down
 * once per round by RoundFresh, and dropped when their duration reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

///<BattleStruct相关函数
public class HeroDataMgr
{
    public HeroDataMgr(int idx, int level = 0)
    {
        FreshBaseHero(idx, level);
    }

    public HeroDataMgr(CHero hero, int level = 0)
    {
        MyHero = hero;
        SetLevel(level);
    }
    #region Class
    #endregion

    #region MemberValues
    public CHero MyHero = null;
    public CBookCareer MyBookCareer = null;
    private CHeroLevelUp mLevelData = null;

    public string HeroName = string.Empty;
    public List<SubSpellInfo> SpellList = new List<SubSpellInfo>();
    public List<SubSpellInfo> BuffList = new List<SubSpellInfo>();
    #endregion
    #region Funs
    /// <summary>
    /// A nonzero BattleHp takes priority. Zero falls back to base HP plus the level bonus from
    /// GetHp.
    /// </summary>
    public void ResetHpMp()
    {
        if(BattleHp != 0)
        {
            CurHp = BattleHp;
        }
        else
        {
            CurHp = GetHp();
        }
    }

    public void FreshBaseHero(int heroIdx, int level = 0)
    {
        // A level of zero or less leaves mLevelData as it was; in a new instance that is null, so
        // GetLevel reports 1.
        MyHero = CHero.Fetcher.GetCHeroNoCopy(heroIdx);
        if (level > 0)
        {
            mLevelData = CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(level);
        }
    }
    public void RoundFresh()
    {
        for (int i = 0; i < BuffList.Count; i++)
        {
            if (BuffList[i] != null)
            {
                BuffList[i].CurDuration--;
                // The duration is decremented before the check, so a buff with duration 1 goes on
                // the first call. After RemoveAt the index steps back, so the element shifted into
                // slot i is not skipped.
                if (BuffList[i].CurDuration <= 0)
                {
                    BuffList.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    public void AddBuff(int spellIdx, int forceDuration, bool isOnlyFresh)
    {
        CSubSpell spell = CSubSpell.Fetcher.GetSubSpellNoCopy(spellIdx);
        if (spell == null)
        {
            return;
        }

        bool isFresh = false;
        // With isOnlyFresh, every existing buff with the same effect type gets its duration reset
        // to forceDuration instead of getting a duplicate. If none match, a new entry is still
        // added.
        if (isOnlyFresh)
        {
            for (int i = 0; i < BuffList.Count; i++)
            {
                if (BuffList[i].MySubSpell.EffectMisc == spell.EffectMisc)
                {
                    BuffList[i].CurDuration = forceDuration;
                    isFresh = true;
                }
            }
        }

        if (!isFresh)
        {
            SubSpellInfo spellInfo = new SubSpellInfo(spell.Idx);
            // AddRound sets the duration only when forceDuration is positive; otherwise the new
            // entry keeps the duration SubSpellInfo starts with.
            AddRound(spellInfo, forceDuration);
            BuffList.Add(spellInfo);
        }
    }
    public void RemoveBuffByEffectMisc(EffectMiscTypeEnum ty)
    {
        for (int i = 0; i < BuffList.Count; i++)
        {
            // Removes every buff with this effect type, stepping the index back after each
            // removal.
            if (BuffList[i].MySubSpell.EffectMisc == ty)
            {
                BuffList.RemoveAt(i);
                i--;
            }
        }
    }
    private void AddRound(SubSpellInfo spell,int forceDuration)
    {
        if (forceDuration > 0)
        {
            spell.CurDuration = forceDuration;
            return;
        }
    }
    /// <summary>
    /// Only Attack and Hp get a level bonus, and only when a level row is loaded; other types
    /// return originVal unchanged. For example, base Hp 100 with a row Hp of 20 gives 120.
    /// </summary>
    public int GetAttValue(PromType promTy, int originVal)
    {
        if (mLevelData != null)
        {
            switch (promTy)
            {
                case PromType.Attack:
                    {
                        originVal += mLevelData.Attack;
                    }
                    break;
                case PromType.Hp:
                    {
                        originVal += mLevelData.Hp;
                    }
                    break;
                default:
                    break;
            }
        }
        return originVal;
    }
    #endregion

    #region BattleStruct相关
    public int CurHp { get; set; }
    public int BattleHp { get; set; }
    #endregion
    #region baseAttr
    public int GetLevel()
    {
        return mLevelData == null ? 1 : mLevelData.Level;
    }

    public void SetLevel(int level)
    {
        // Zero means keep the current level row. The row is reloaded only when none is loaded or
        // its level differs.
        if (level == 0)
            return;
        if (mLevelData == null || (mLevelData != null && mLevelData.Level != level))
        {
            mLevelData = CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(level);
        }
    }

    public int GetHp()
    {
        return GetAttValue(PromType.Hp, (int)MyHero.Hp);
    }
    #endregion
}
