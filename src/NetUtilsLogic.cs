/*
 * Reads PromType-keyed data, where each count and each key is one byte and every key is cast
 * straight to PromType.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 与游戏类型相关的读取
/// </summary>
public static class NetUtilsLogic
{
    /// <summary>
    /// 1 字节个数,每项 1 字节 PromType + Int32 值;重复的键保留最后一个值
    /// </summary>
    public static Dictionary<PromType, int> ReadPromDic(BinaryReader ios)
    {
        int size = ios.ReadByte();
        Dictionary<PromType, int> dic = new Dictionary<PromType, int>();
        for (int i = 0; i < size; i++)
        {
            PromType key = (PromType)ios.ReadByte();
            // For example, count 2 with the entries (key 1, 5) and (key 1, 7) gives a single
            // entry, 1 → 7.
            dic[key] = ios.ReadInt32();
        }
        return dic;
    }

    /// <summary>
    /// 1 字节个数,每项 1 字节 PromType
    /// </summary>
    public static PromType[] ReadArrayPromSizeByte(BinaryReader ios)
    {
        int size = ios.ReadByte();
        PromType[] a = new PromType[size];
        for (int i = 0; i < size; i++)
        {
            // Unlike ReadPromDic, a repeated key stays as a separate entry here.
            a[i] = (PromType)ios.ReadByte();
        }
        return a;
    }
}
