/// <summary>
/// Side of a hero in a saved battle, read as one byte.
/// </summary>
public enum PVEHeroType : byte
{
    Player = 0,
    Monster,
}
