/// <summary>
/// Tower ranking list kind; sent in C2S_PullTowerRank.
/// </summary>
public enum TowerRankEnum
{
    Tower = 0,
    ZhaoGongToday,
}
