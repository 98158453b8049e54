/// <summary>
/// Holds one team level-up rule read from a binary stream: the level, the next level, a condition
/// kind and its threshold numbers. IsNeedEnterRace tells whether the condition is one of the two
/// race kinds.
/// </summary>
public class CTeamLevelUp : DescObject
{
    public enum TeamLevelConditionEnum
    {
        None = 0,
        Travel = 1,
        JuniorRace = 2,
        HighRace = 3,
    }

    public CTeamLevelUp()
    {
    }

    static private ICTeamLevelUpFetcher mFetcher;
    /// <summary>
    /// Only the first non-null fetcher assigned is kept.
    /// </summary>
    static public ICTeamLevelUpFetcher Fetcher
    {
        get { return mFetcher; }
        set
        {
            if (mFetcher == null)
            {
                mFetcher = value;
            }
        }
    }


    // 等级
    public int Level { get; private set; }

    // 下一等级
    public int NextLevel { get; private set; }

    // 等级条件
    public CTeamLevelUp.TeamLevelConditionEnum Condition { get; private set; }

    // 条件数值
    public int Number { get; private set; }

    // 历练条件数量
    public int TravelNum { get; private set; }

    // 挑战描述
    public string Desc { get; private set; }

    /// <summary>
    /// Number is read last, after TravelNum, even though it is declared first. The bytes must match
    /// this order. The four byte fields hold 0–255.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Level = ios.ReadByte();
        NextLevel = ios.ReadByte();
        Condition = (CTeamLevelUp.TeamLevelConditionEnum)ios.ReadByte();
        TravelNum = ios.ReadByte();
        Number = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);
    }

    /// <summary>
    /// This returns true only for JuniorRace and HighRace. None, Travel and any unlisted value
    /// return false.
    /// </summary>
    public bool IsNeedEnterRace()
    {
        if (Condition == TeamLevelConditionEnum.HighRace || Condition == TeamLevelConditionEnum.JuniorRace)
            return true;
        else
            return false;
    }
}
