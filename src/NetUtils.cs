/*
 * Reads and writes the shared binary forms with BinaryReader and BinaryWriter, which use
 * little-endian integers. A string's length prefix counts UTF-8 bytes, not characters. A list has
 * a one-byte count followed by elements of the width IntSizeEnum picks, so the reader and the
 * writer of one field must use the same width.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// 网络包和配置表共用的读写:整数为小端;字符串为 UInt16 字节数 + UTF-8 字节(null 写为空串);
/// 数组和列表为 1 字节个数 + 各元素(宽度由 IntSizeEnum 指定)
/// </summary>
public static class NetUtils
{
    public static string ReadUTF(BinaryReader ios)
    {
        // The prefix counts bytes, so a string holds at most 65535 UTF-8 bytes; "中" alone takes 3
        // bytes.
        int len = ios.ReadUInt16();
        return Encoding.UTF8.GetString(ios.ReadBytes(len));
    }

    public static void WriteUTF(string s, ref BinaryWriter ios)
    {
        // Null is written like an empty string: a length of 0 and no bytes.
        byte[] bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
        ios.Write((ushort)bytes.Length);
        ios.Write(bytes);
    }

    /// <summary>
    /// 1 字节长度的字符串
    /// </summary>
    public static string ReadByteUTF(BinaryReader ios)
    {
        // The single length byte limits the text to 255 UTF-8 bytes.
        int len = ios.ReadByte();
        return Encoding.UTF8.GetString(ios.ReadBytes(len));
    }

    public static string[] ReadStrArray(BinaryReader ios)
    {
        // A one-byte count allows at most 255 strings.
        int size = ios.ReadByte();
        string[] a = new string[size];
        for (int i = 0; i < size; i++)
        {
            a[i] = ReadUTF(ios);
        }
        return a;
    }

    public static int[] ReadArraySizeByte(BinaryReader ios, IntSizeEnum elem)
    {
        return ReadListSizeByte(ios, elem).ToArray();
    }

    public static List<int> ReadListSizeByte(BinaryReader ios, IntSizeEnum elem)
    {
        // A one-byte count allows at most 255 elements.
        int size = ios.ReadByte();
        List<int> list = new List<int>(size);
        for (int i = 0; i < size; i++)
        {
            list.Add(ReadInt(ios, elem));
        }
        return list;
    }

    public static void WriteListSizeByte(BinaryWriter ios, IntSizeEnum elem, List<int> list)
    {
        ios.Write((byte)list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            switch (elem)
            {
                // Each value is cast to the chosen width, so Int16 writes 2 bytes and the default
                // Int32 writes 4.
                case IntSizeEnum.Byte: ios.Write((byte)list[i]); break;
                case IntSizeEnum.SByte: ios.Write((sbyte)list[i]); break;
                case IntSizeEnum.Int16: ios.Write((short)list[i]); break;
                default: ios.Write(list[i]); break;
            }
        }
    }

    /// <summary>
    /// Byte 无符号,SByte 有符号(可传-1),均扩展为int
    /// </summary>
    private static int ReadInt(BinaryReader ios, IntSizeEnum elem)
    {
        switch (elem)
        {
            // The byte 0xFF reads as 255 for Byte but as -1 for SByte.
            case IntSizeEnum.Byte: return ios.ReadByte();
            case IntSizeEnum.SByte: return ios.ReadSByte();
            case IntSizeEnum.Int16: return ios.ReadInt16();
            default: return ios.ReadInt32();
        }
    }
}
