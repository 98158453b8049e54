/// <summary>
/// Window_CareerTransfer uses the position in the nature array as the value, so BaoZao is 0.
/// </summary>
public enum NatureEnum
{
    BaoZao = 0,
    ChouSi,
    LeGuan,
    LengJing,
}
