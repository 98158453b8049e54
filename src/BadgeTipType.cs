/// <summary>
/// Side of a badge on its button.
/// </summary>
public enum BadgeTipType
{
    Up = 0,
    Right,
}
