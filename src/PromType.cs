/// <summary>
/// Hero attribute kinds, sent as one byte. Numbered like SpellAttributeEnum: None is 0 and Str
/// through Vit are 1 to 5 in a row (Window_CareerTransfer loops over 1..Vitality).
/// Agility, Constitution, Vitality and Int are other names used by newer callers; Int is read as
/// Brains.
/// </summary>
public enum PromType : byte
{
    None = 0,
    Str,
    Brains,
    Agi,
    Con,
    Vit,
    Hp,
    Attack,
    Hit,
    Dodge,
    Crit,
    Resilience,
    CritRate,
    Tough,
    Block,
    Broken,
    DefPhysical,
    DefMagic,
    DmgPhysical,
    DmgMagic,
    HealPercent,
    Agility = Agi,
    Constitution = Con,
    Vitality = Vit,
    Int = Brains,
}
