/// <summary>
/// 保护的string,用法与string相同(隐式互转)
/// </summary>
public struct Estring
{
    /// <summary>
    /// Keeps the reference as given; a default Estring converts to null, and ToString also returns
    /// null.
    /// </summary>
    private string mValue;

    public static implicit operator Estring(string v)
    {
        Estring e;
        e.mValue = v;
        return e;
    }

    public static implicit operator string(Estring e)
    {
        return e.mValue;
    }

    public override string ToString()
    {
        return mValue;
    }
}
