/// <summary>
/// Match kind of a CRaceHistory row, compared as int with its MatchType.
/// </summary>
public enum MatchTypeEnum
{
    QingzhongMingjia = 0,
    ZhenglinDafang,
}
