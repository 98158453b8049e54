/*
 * Holds the race betting state, read in one pass from a stream: session and timing, bets split by
 * reward currency, a table of player names, gold and diamond totals, win statistics, and a result
 * for each guess key. The lookups return 0 or an empty string when a key is missing.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
///  对战竞猜数据结构
/// </summary>
public class RaceGuessAccessor {
    public Dictionary<string, int> GuessInfo = new Dictionary<string, int>();
    public List<RaceGuessItem> DiamondGuessList = new List<RaceGuessItem>();
    public List<RaceGuessItem> GoldGuessList = new List<RaceGuessItem>();
    public Dictionary<int, string> PlayerDic = new Dictionary<int, string>();//竞猜中玩家昵称
    public int LastGold;
    public int LastDiamond;
    public int TotalGold;
    public int TotalDiamond;
    public int GuessSuccess;//竞猜成功
    public int GuessAmount;//竞猜场次
    public int CurSession;//当前竞猜赛程
    public long GuessBattleTime;// 战斗时间
    public long GuessRefreshTime;// 下一次数据刷新时间
    public bool IsInit = false;//是否初始化

    /// <summary>
    /// The read order is fixed: session, two times, bets, names, six int32 totals, then the
    /// results.
    /// </summary>
    public void ReadFrom(BinaryReader ios) {
        CurSession = ios.ReadInt32();
        GuessBattleTime = ios.ReadInt64();
        GuessRefreshTime = ios.ReadInt64();
        DiamondGuessList = new List<RaceGuessItem>();
        GoldGuessList = new List<RaceGuessItem>();
        int guessLength = ios.ReadByte();
        for (int i = 0; i < guessLength; i++) {
            RaceGuessItem item = new RaceGuessItem();
            item.ReadFrom(ios);
            // A bet whose reward is neither Diamond nor Gold is read to keep the stream aligned
            // and then dropped.
            if (item.RewardEnum == CGuess.GuessRewardEnum.Diamond) {
                DiamondGuessList.Add(item);
            }
            else if (item.RewardEnum == CGuess.GuessRewardEnum.Gold) {
                GoldGuessList.Add(item);
            }
        }
        PlayerDic = new Dictionary<int, string>();
        // The same counter is reused for each section, and each section has its own byte count, so
        // at most 255 entries.
        guessLength = ios.ReadByte();
        for (int i = 0; i < guessLength; i++) {
            int idx = ios.ReadInt32();
            string name = NetUtils.ReadUTF(ios);
            PlayerDic[idx] = name;
        }
        LastGold = ios.ReadInt32();
        LastDiamond = ios.ReadInt32();
        TotalGold = ios.ReadInt32();
        TotalDiamond = ios.ReadInt32();
        GuessSuccess = ios.ReadInt32();
        GuessAmount = ios.ReadInt32();
        guessLength = ios.ReadByte();
        GuessInfo = new Dictionary<string, int>();
        for (int i = 0; i < guessLength; i++) {
            string guessKey = NetUtils.ReadUTF(ios);
            int winner = ios.ReadInt32();
            GuessInfo[guessKey] = winner;
        }
    }

    /// <summary>
    /// 获取竞猜结果
    /// 0 表示还没有下注，1 左边赢 2 右边赢 -1 和局
    /// </summary>
    public int GetGuessWinner(string guessKey)
    {
        int winner = 0;
        // 根据 key 获取
        if (!GuessInfo.TryGetValue(guessKey, out winner))
        {
            // A missing key returns 0, the same value used for "no bet placed".
            return 0;
        }
        return winner;
    }

    // 根据playerID 获取玩家名称
    public string GetPlayerName(int playerId)
    {
        // Ids of zero or below take the name of the grade race battle setting. If that setting is
        // missing, the lookup continues into PlayerDic.
        if (playerId <= 0)
        {
            CBattleSetting battleSetting = CBattleSetting.Fetcher.GetCBattleSettingNoCopy(GameConstUtils.id_grade_race_battle_setting);
            if (battleSetting != null)
            {
                return battleSetting.Name;
            }
        }
        string playerName = string.Empty;
        // A missing id returns an empty string instead of the null that TryGetValue would leave.
        if (!PlayerDic.TryGetValue(playerId, out playerName))
        {
            return string.Empty;
        }

        return playerName;
    }
}
