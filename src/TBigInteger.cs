/*
 * Wraps a BigInteger used as a bit set: the string constructor builds it from digits,
 * IsTrueInLayer tests one bit and GetBinaryOwnNum counts set bits.
 */
using System.Numerics;

/// <summary>
/// 二进制位集合,服务器以十进制字符串发送("5" 即第0位和第2位)
/// </summary>
public class TBigInteger
{
    private BigInteger mValue;

    public TBigInteger()
    {
        mValue = BigInteger.Zero;
    }

    public TBigInteger(long v)
    {
        mValue = v;
    }

    /// <summary>
    /// radix 只用到10
    /// </summary>
    public TBigInteger(string s, int radix)
    {
        mValue = BigInteger.Zero;
        foreach (char c in s)
        {
            // Each digit shifts the value one place: "12" in radix 10 gives 1*10+2 = 12, binary
            // 1100.
            mValue = mValue * radix + (c - '0');
        }
    }

    /// <summary>
    /// 第 layer 位是否为1
    /// </summary>
    public bool IsTrueInLayer(int layer)
    {
        return !((mValue >> layer) & BigInteger.One).IsZero;
    }

    /// <summary>
    /// 为1的位数
    /// </summary>
    public int GetBinaryOwnNum()
    {
        int num = 0;
        foreach (byte b in mValue.ToByteArray())
        {
            num += BitOperations.PopCount(b);
        }
        return num;
    }
}
