/// <summary>
/// Stage of the junior grade race, read as one byte; packets default to 0, NONE.
/// </summary>
public enum JuniorRaceStage : byte
{
    NONE = 0,
    PkNpc,
    PkPlayer,
}
