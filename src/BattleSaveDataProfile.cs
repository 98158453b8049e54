/*
 * Reads battle record teams and heroes from a binary stream and keeps a list of saved battle
 * reports in player prefs. BattleRecordTeam.ReadFrom reads the team header and then one
 * BattleRecordHero per slot, so the order of reads must match the stream. BattleSave stores three
 * kinds of key for each report: a shared '|'-joined list of ids, a description built by
 * BattleSaveItem.ToDescString, and the report bytes as Base64. BattleSaveItem's string constructor
 * parses that description back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class BattleRecordHero
{
    public int Hp;

    /// <summary>
    ///     战场类型，1 为挑战者， 2为 防御者
    /// </summary>
    public int Team;

    /// <summary>
    ///     同队英雄所在位置
    /// </summary>
    public int PosInTeam;

    public string ExtendString;

    public PVEHeroType HeroType;
    public int HeroIdx;
    public int BookCareer;

    public int CurHp;
    public int CurMp;
    public int MaxHp;

    public string Name;
    public int UniquePos;

    public BattleRecordHero()
    {
    }

    /// <summary>
    /// Fields are read in stream order: int32 hero index, name, one-byte hero type, int32 career,
    /// int32 Hp, int32 MaxHp; CurHp and CurMp are not read here, and team and slot come from the
    /// caller.
    /// </summary>
    public void ReadFrom(int team, int pos, System.IO.BinaryReader ios)
    {
        Team = team;
        PosInTeam = pos;
        UniquePos = GetUniquePos(team, pos);

        HeroIdx = ios.ReadInt32();
        Name = NetUtils.ReadByteUTF(ios);
        HeroType = (PVEHeroType) ios.ReadByte();
        BookCareer = ios.ReadInt32(); //兵法职业只有公会战有（玩家和玩家分身）兵法版本会用到
        Hp = ios.ReadInt32();
        MaxHp = ios.ReadInt32();
    }

    public bool IsChallenger()
    {
        return Team == BattleMgr.ChallengerTeam;
    }

    /// <summary>
    /// Combines team and slot into one id, e.g. team 2, slot 3 gives 2 * DefierStartUniquePos + 3.
    /// </summary>
    public static int GetUniquePos(int teamId, int posIndex)
    {
        return teamId*BattleMgr.DefierStartUniquePos + posIndex;
    }


    /// <summary>
    ///     生成一个临时的用来测试
    /// </summary>
    public static BattleRecordHero GetTest(int memberId, string name)
    {
        var testMember = new BattleRecordHero();
        return testMember;
    }
}

public class BattleRecordTeam
{
    /// <summary>
    /// Divisor that HeroDown and HeroUp use to turn a unique position back into a slot.
    /// </summary>
    public const int max_team_member = 50;

    public string TeamName;
    public int TeamId;

    public bool IsVip = false;
    public int TitleId;

    public int DeadHeroNum;

    public PVEHeroType TeamHeroType;

    /// <summary>
    /// Keyed by PosInTeam, which ReadFrom sets to the read order, so keys run from 0 to heroNum -
    /// 1.
    /// </summary>
    public Dictionary<int, BattleRecordHero> HeroMap;

    /// <summary>
    ///     当前上场对战队员索引
    /// </summary>
    public List<int> CurJoinTeamPos;

    public string ExtendString;

    public BattleRecordTeam()
    {
    }

    /// <summary>
    ///     读入战斗记录
    /// </summary>
    public void ReadFrom(int teamId, System.IO.BinaryReader ios)
    {
        TeamId = teamId;
        TeamName = NetUtils.ReadUTF(ios);
        DeadHeroNum = ios.ReadByte();
        CurJoinTeamPos = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Byte);

        // The hero count is one byte, so there are at most 255 heroes; each hero's slot is its
        // index in the stream.
        var heroNum = ios.ReadByte();
        HeroMap = new Dictionary<int, BattleRecordHero>();
        for (var i = 0; i < heroNum; ++i)
        {
            var rsHero = new BattleRecordHero();
            rsHero.ReadFrom(TeamId, i, ios);
            HeroMap.Add(rsHero.PosInTeam, rsHero);
        }
        // ExtendString follows the hero records in the stream, so it must be read after the loop.
        ExtendString = NetUtils.ReadUTF(ios);
    }

    /// <summary>
    /// Counts a death when the leaving hero is one of the current participants; CurJoinTeamPos
    /// itself is left unchanged.
    /// </summary>
    public void HeroDown(int downHero, int upHero)
    {
        //UI 上下阵UniquePos需要减去偏移值，
        if (downHero >= BattleMgr.DefierStartUniquePos)
        {
            // Positions at or above DefierStartUniquePos are reduced to a slot, e.g. 103 % 50 = 3.
            downHero %= BattleRecordTeam.max_team_member;
            upHero %= BattleRecordTeam.max_team_member;
        }

        if (CurJoinTeamPos.Contains(downHero))
        {
            ++DeadHeroNum;
        }

       
    }

    /// <summary>
    /// Puts the arriving hero into the leaving hero's entry in CurJoinTeamPos and returns that
    /// entry's list index. A negative upHero leaves the entry as it is but still returns its index.
    /// When downHero is not participating, an error is logged and -1 is returned.
    /// </summary>
    public int HeroUp(int downHero, int upHero)
    {
        if (downHero >= BattleMgr.DefierStartUniquePos)
        {
            downHero %= BattleRecordTeam.max_team_member;
            upHero %= BattleRecordTeam.max_team_member;
        }

        if (CurJoinTeamPos.Contains(downHero))
        {
            var listIndex = CurJoinTeamPos.IndexOf(downHero);
            if (upHero >= 0)
            {
                CurJoinTeamPos[listIndex] = upHero;
            }
            return listIndex;
        }
        TDebug.LogErrorFormat("下阵队友不存在:{0}", downHero);
        return -1;
    }
}
/// <summary>
/// 战斗记录存储分享处理类
/// </summary>
public class BattleSave
{
    public const string BATTLE_SAVE_IDX = "BattleSaveIdx";
    public const string BATTLE_SAVE_DESC = "BattleSaveDesc";
    public const string BATTLE_SAVE_REPORT = "BattleSaveReport";

    /// <summary>
    /// Ids whose description is empty or missing are skipped, so the result can be shorter than the
    /// stored id list.
    /// </summary>
    public static List<BattleSaveItem> GetSaveBattleList()
    {
        var listBattleSaveItem = new List<BattleSaveItem>();
        //读取战报列表
        var strBattleIdxlist =  SaveUtils.GetStringInPlayer(BATTLE_SAVE_IDX, string.Empty);
        var battleIdxlist = TUtility.SplietToIntList(strBattleIdxlist, '|', true);
        for (var i = 0; i < battleIdxlist.Count; i++)
        {
            var strDesc = SaveUtils.GetStringInPlayer(BATTLE_SAVE_DESC + battleIdxlist[i], string.Empty);
            if (strDesc.Length > 0)
            {
                var item = new BattleSaveItem(battleIdxlist[i], strDesc);
                listBattleSaveItem.Add(item);
            }
        }
        return listBattleSaveItem;
    }

    public static void SaveBattleSave(BattleSaveItem saveItem, byte[] reportBytes)
    {
        TDebug.Log(string.Format("保存战报,{0},{1}", saveItem.BattleIdx, saveItem.ToDescString()));
        //修改战报列表
        var strBattleIdxlist = SaveUtils.GetStringInPlayer(BATTLE_SAVE_IDX, string.Empty);
        var battleIdxlist = TUtility.SplietToIntList(strBattleIdxlist , '|' , true);
        var exist = false;
        // An id already in the list is not added again; its description and report are
        // overwritten.
        for (var i = 0; i < battleIdxlist.Count; i++)
        {
            if (battleIdxlist[i] == saveItem.BattleIdx)
            {
                exist = true;
                break;
            }
        }
        if (!exist)
        {
            battleIdxlist.Add(saveItem.BattleIdx);
        }
        // The list holds at least the saved id here, so index 0 exists; ids are rejoined as e.g.
        // "4|9|12".
        var sb = new StringBuilder(battleIdxlist[0].ToString());
        for (var i = 1; i < battleIdxlist.Count; i++)
        {
            sb.Append( "|" + battleIdxlist[i]);
        }
        SaveUtils.SetStringInPlayer(BATTLE_SAVE_IDX , sb.ToString() );
        //修改战报简要信息
        SaveUtils.SetStringInPlayer(BATTLE_SAVE_DESC + saveItem.BattleIdx, saveItem.ToDescString());

        //修改战报详细内容
        var str64String = Convert.ToBase64String(reportBytes);
        // The report is kept as Base64 text in a string key; GetBattleSaveBytes decodes it.
        SaveUtils.SetStringInPlayer(BATTLE_SAVE_REPORT + saveItem.BattleIdx, str64String);
        PlayerPrefs.Save();
    }
    public static void DeleteAllBattleSave()
    {
        //读取战报列表
        var strBattleIdxlist = SaveUtils.GetStringInPlayer(BATTLE_SAVE_IDX, string.Empty);
        var battleIdxlist = TUtility.SplietToIntList(strBattleIdxlist, '|', true);
        for (var i = 0; i < battleIdxlist.Count; i++)
        {
            //修改战报简要信息
            SaveUtils.DeleteKeyInPlayer(BATTLE_SAVE_DESC + battleIdxlist[i]);

            //修改战报详细内容
            SaveUtils.DeleteKeyInPlayer(BATTLE_SAVE_REPORT + battleIdxlist[i]);
        }
        //删除战报列表
        SaveUtils.DeleteKeyInPlayer(BATTLE_SAVE_IDX);
    }
    /// <summary>
    /// Only the first matching id is removed; the description and report keys are deleted even when
    /// the id was not listed.
    /// </summary>
    public static void DeleteBattleSave(int battleIdx)
    {
        TDebug.Log(string.Format("移除战报,{0}", battleIdx));
        //修改战报列表
        var strBattleIdxlist = SaveUtils.GetStringInPlayer(BATTLE_SAVE_IDX, string.Empty);
        var battleIdxlist = TUtility.SplietToIntList(strBattleIdxlist, '|', true);
        for (var i = 0; i < battleIdxlist.Count; i++)
        {
            if (battleIdxlist[i] == battleIdx)
            {
                battleIdxlist.RemoveAt(i);
                break;
            }
        }
        if( battleIdxlist.Count > 0 )
        {
            var sb = new StringBuilder(battleIdxlist[0].ToString());
            for (var i = 1; i < battleIdxlist.Count; i++)
            {
                sb.Append("|" + battleIdxlist[i]);
            }
            SaveUtils.SetStringInPlayer(BATTLE_SAVE_IDX, sb.ToString());
        }
        else
        {
            // An emptied list deletes the index key instead of storing an empty string.
            SaveUtils.DeleteKeyInPlayer(BATTLE_SAVE_IDX);
        }
            
        //修改战报简要信息
        SaveUtils.DeleteKeyInPlayer(BATTLE_SAVE_DESC + battleIdx);

        //修改战报详细内容
        SaveUtils.DeleteKeyInPlayer(BATTLE_SAVE_REPORT + battleIdx);

        PlayerPrefs.Save();
    }
    /// <summary>
    /// 读取战斗记录信息直接发送给服务器
    /// </summary>
    public static byte[] GetBattleSaveBytes(int battleId)
    {
        TDebug.Log(string.Format("获取战报,{0}", battleId));
        var strReport = SaveUtils.GetStringInPlayer(BATTLE_SAVE_REPORT + battleId , string.Empty);
        // A missing report gives null, so callers must check the result before using it.
        if (strReport.Length == 0)
        {
            TDebug.Log(string.Format("没有此战报：{0}", battleId));
            return null;
        }
        var reportBytes = Convert.FromBase64String(strReport);
        return reportBytes;
    }

    public static bool IsBattleSaved(int battleId)
    {
        // Both the report key and the description key must exist; the id list is not consulted.
        if (SaveUtils.HasKeyInPlayer(BATTLE_SAVE_REPORT + battleId) &&
            SaveUtils.HasKeyInPlayer(BATTLE_SAVE_DESC + battleId))
        {
            return true;
        }
        return false;
    }

    public static int GetSaveCount()
    {
        var strBattleIdxlist = SaveUtils.GetStringInPlayer(BATTLE_SAVE_IDX, string.Empty);
        if (strBattleIdxlist.Length == 0)
        {
            return 0;
        }
        // The stored list is ids joined by '|', so the count is the separators plus one, e.g.
        // "3|7|9" gives 3.
        return YamlParse.GetCharCount(strBattleIdxlist, '|') + 1;
    }
}

/// <summary>
/// 战报列表信息类
/// </summary>
public class BattleSaveItem
{
    public int BattleIdx;
    public string ChallengerName;
    public string DefierName;
    public bool IsChallengerWin;
    public int SaveTime;
    public PVESceneType SceneType;
    public BattleType MyBattleType;
	public BattleSaveItem(int battleIdx, string challengerName, string defierName, bool isChallengerWin, PVESceneType sceneType, BattleType battleType, int saveTime)
	{
	    this.BattleIdx = battleIdx;
	    this.ChallengerName = challengerName;
        this.DefierName = defierName;
        this.IsChallengerWin = isChallengerWin;
        this.SaveTime = saveTime;
        this.SceneType = sceneType;
        this.MyBattleType = battleType;
	}

    /// <summary>
    /// Parses a ToDescString result. Anything other than six '|'-separated fields, such as a name
    /// containing '|', logs an error and leaves every field but BattleIdx at its default.
    /// </summary>
    public BattleSaveItem(int battleIdx, string battleDesc)
    {
        this.BattleIdx = battleIdx;
        var descAttr = battleDesc.Split('|');
        if (descAttr.Length != 6)
        {
            TDebug.LogError(string.Format("生成BattleSaveItem错误,  battleIdx:{0} , battleDesc:{1}"
              , battleIdx, battleDesc));
            return;
        }
        
        try
        {
            ChallengerName = descAttr[0];
            DefierName = descAttr[1];
            // Fields 3 and 4 (scene and battle type) are not read; an unparsable win flag or time
            // falls back to false or 0.
            bool.TryParse(descAttr[2], out IsChallengerWin);
            int.TryParse(descAttr[5], out SaveTime);
        }
        catch (Exception ex)
        {
            TDebug.LogError(string.Format("生成BattleSaveItem错误,  battleIdx:{0} , battleDesc:{1},msg:{2}"
                        , battleIdx, battleDesc, ex.Message));
        }
        
    }

    public string ToDescString()
    {
        // Enums are written by name and the bool as True or False, e.g. "A|B|True|scene|type|120".
        return string.Format("{0}|{1}|{2}|{3}|{4}|{5}", ChallengerName, DefierName,IsChallengerWin , SceneType , MyBattleType , SaveTime);
    }
}
