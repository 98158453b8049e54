/// <summary>
/// Width of each element when NetUtils reads or writes a list of ints.
/// </summary>
public enum IntSizeEnum
{
    Byte = 0,
    SByte,
    Int16,
    Int32,
}
