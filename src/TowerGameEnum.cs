/// <summary>
/// Tower mini game, read and sent as one byte.
/// </summary>
public enum TowerGameEnum : byte
{
    FaMu = 0,
    DaDiShu,
    ZhaoGong,
}
