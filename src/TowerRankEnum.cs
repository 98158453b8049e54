/// <summary>
/// Tower ranking list kind; sent in C2S_PullTowerRank.
/// </summary>
public enum TowerRankEnum
{
    // The four tabs of Window_TowerRank are values 1..4 in button order (楼层/伐木/挖矿/招工).
    Tower = 1,
    FaMu,
    DaDiShu,
    ZhaoGong,
    ZhaoGongToday,
}
