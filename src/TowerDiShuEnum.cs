/// <summary>
/// Kind of a DaDiShu hole, read as one byte. Panel_TowerDaDiShu shows its score texts in value
/// order: YouNianShu (the miss count) is 0, then Lan and Zi.
/// </summary>
public enum TowerDiShuEnum : byte
{
    YouNianShu = 0,
    Lan,
    Zi,
}
