/// <summary>
/// 保护的int("E"=encrypted),用法与int相同:与int隐式互转,比较和运算经int完成
/// </summary>
public struct Eint
{
    /// <summary>
    /// Stored as a plain int; both conversions copy it unchanged, so a default Eint converts to 0.
    /// </summary>
    private int mValue;

    public static implicit operator Eint(int v)
    {
        Eint e;
        e.mValue = v;
        return e;
    }

    public static implicit operator int(Eint e)
    {
        return e.mValue;
    }

    public int CompareTo(int other)
    {
        // Uses int ordering: negative, zero or positive as mValue is below, equal to or above
        // other.
        return mValue.CompareTo(other);
    }

    public override string ToString()
    {
        return mValue.ToString();
    }
}
