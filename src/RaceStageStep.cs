/// <summary>
/// Step inside a race stage, read as one byte.
/// </summary>
public enum RaceStageStep : byte
{
    CompeteEnd = 0,
}
