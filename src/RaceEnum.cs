/// <summary>
/// Race kind of a RaceProgressElem, read as one byte. No caller names a member yet.
/// </summary>
public enum RaceEnum : byte
{
}
