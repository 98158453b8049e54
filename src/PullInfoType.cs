/// <summary>
/// What C2S_PullInfo asks the server for; written as one byte.
/// </summary>
public enum PullInfoType : byte
{
    Mail = 0,
    MysteryStore,
    FoodSeed,
    SpellBook,
    SpellBookRecover,
    BookCareer,
    UnlockBookEvent,
}
