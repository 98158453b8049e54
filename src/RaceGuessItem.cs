/*
 * Decodes one bet and splits its key string into session, race type, race index and a packed
 * number. The helper methods take digit fields out of that packed number to place the bet in a cup
 * race bracket or a double race round, and turn those positions into display text.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 竞猜数据
/// </summary>
public class RaceGuessItem {
    public string GuessKey;// Key值
    public int AtkerIdx;//下注角色Id
    public int DefierIdx;//下注反方 角色Id
    public int Winner;//下注结果
    public CGuess.GuessRewardEnum RewardEnum;//下注方式
    public int RaceIdx;//下注对战
    public int FakeUserIdx;// 用于计算Key
    public int GuessSession;// 竞猜场次
    public CGuess.GuessRaceEnum RaceEnum;//对战类型
    public void ReadFrom(BinaryReader ios) {
        GuessKey = NetUtils.ReadUTF(ios);
        // The key is split before the other fields are read. It needs at least four '|'-separated
        // integers, and only the first four are used.
        SplitGuessKey(GuessKey);
        RewardEnum = (CGuess.GuessRewardEnum)ios.ReadByte();
        AtkerIdx = ios.ReadInt32();
        DefierIdx = ios.ReadInt32();
        Winner = ios.ReadInt32();
    }

    /// <summary>
    /// 分解guessKey
    /// </summary>
    public void SplitGuessKey(string key)
    {
        // For example, "3|1|12|12345" gives session 3, race type 1, race 12 and packed value
        // 12345.
        int[] guessArray = TUtility.SplitToIntArray(key, '|');
        GuessSession = guessArray[0];
        RaceEnum = (CGuess.GuessRaceEnum)guessArray[1];
        RaceIdx = guessArray[2];
        FakeUserIdx = guessArray[3];
    }


    /// <summary>
    /// 碰撞计算-内功修行 分组
    /// </summary>
    public int GetCupRaceGroupKey()
    {
        if (RaceEnum != CGuess.GuessRaceEnum.CupRace) { return 0; }
        // Keeps the last four digits and then drops the last one: 12345 becomes 2345, then 234.
        return FakeUserIdx % 10000 / 10;
    }
    /// <summary>
    /// 碰撞计算-内功修行 阶段
    /// </summary>
    public int GetCupRaceGradeIndex()
    {
        if (RaceEnum != CGuess.GuessRaceEnum.CupRace) { return -1; }
        int group = GetCupRaceGroupKey();
        // The hundreds digit of the group, minus one: 234 gives 1, which GetCupRaceProgress shows
        // as "32进16".
        return group / 100 - 1;
    }


    /// <summary>
    /// 碰撞计算-幻境历练 阶段
    /// </summary>
    public int GetDoubleRaceRound()
    {
        if (RaceEnum != CGuess.GuessRaceEnum.DoubleRace) { return -1; }
        // The hundreds of the last four digits: 10305 gives 305, then round 3.
        return FakeUserIdx % 10000 / 100;
    }
    /// <summary>
    /// 碰撞计算-幻境历练 位置
    /// </summary>
    public int GetDoubleRaceMatchIndex()
    {
        if (RaceEnum != CGuess.GuessRaceEnum.DoubleRace) { return 0; }
        // The last two digits: 10305 gives match 5.
        return FakeUserIdx % 100;
    }


    /// <summary>
    /// 获取内功修行排位赛进度
    /// </summary>
    public string GetCupRaceProgress()
    {
        // A non-cup bet gives -1, which matches no case and returns an empty string.
        switch (GetCupRaceGradeIndex())
        {
            case 0:
                return "64进32";
            case 1:
                return "32进16";
            case 2:
                return "16进8";
            case 3:
                return "8进4";
            case 4:
                return "半决赛";
            case 5:
                return "决赛";
        }
        return string.Empty;
    }

    /// <summary>
    /// 获取幻境历练进度
    /// </summary>
    public string GetDoubleRaceProgress()
    {
        int round = GetDoubleRaceRound();
        int matchIndex = GetDoubleRaceMatchIndex();

        int[] minMatchIDList = GameConstUtils.array_double_race_lose_min_match_index;
        bool isWinnerGroup = true;
        // Round 0, and any round past the table, keeps isWinnerGroup true; otherwise a match index below
        // the table value sets it.
        if (round > 0 && round < minMatchIDList.Length)//第一轮没有败者组
        {
            isWinnerGroup = matchIndex < minMatchIDList[round];
        }


        string team = string.Empty;
        // The final round is the last index of the knockout time table. Earlier rounds are shown
        // 1-based, so round 0 is shown as round one.
        int finalRound = GameConstUtils.time_double_race_knockout_battle.Length - 1;//决赛默认最后一个位置
        if (round < finalRound)
        {
            return string.Format("第{0}轮{1}{2}", TUtility.GetRankNumStrLower(round + 1), (isWinnerGroup ? "胜者组" : "败者组"), team);
        }

        return "决赛";
    }
}
