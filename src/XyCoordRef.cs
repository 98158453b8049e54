/// <summary>
/// 一对整数坐标(排序用)
/// </summary>
public class XyCoordRef
{
    /// <summary>
    /// Public mutable fields; the constructor copies x and y without checks.
    /// </summary>
    public int m_X;
    public int m_Y;

    public XyCoordRef(int x, int y)
    {
        m_X = x;
        m_Y = y;
    }
}
