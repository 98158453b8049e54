// Hero attribute kinds: the attributes of SpellAttributeEnum under the name the hero code uses. Agility,
// Constitution, Vitality and Int (read as Brains) are the other names that newer callers use.
global using PromType = SpellAttributeEnum;
