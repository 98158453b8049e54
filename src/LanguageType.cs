/// <summary>
/// Language of a mail text, read as one byte. No caller names a member yet.
/// </summary>
public enum LanguageType : byte
{
}
