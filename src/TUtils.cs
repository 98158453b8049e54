/*
 * MDEncode turns a string into an MD5 hex digest; each hash byte is formatted with "x2", so byte
 * 0x0a becomes "0a", never "a".
 */
using System.Security.Cryptography;
using System.Text;

public static class TUtils
{
    /// <summary>
    /// UTF-8 字节的 MD5,32 位小写十六进制
    /// </summary>
    public static string MDEncode(string text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
        StringBuilder sb = new StringBuilder(32);
        foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
