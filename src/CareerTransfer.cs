/*
 * Holds the state of one career-transfer session for a hero. Init clears the session through
 * Reset, then copies the hero's four nature values. ReadFrom overwrites the event, step, slot,
 * nature and attribute-change map from a binary stream in a fixed order.
 */
using UnityEngine;
using System.Collections.Generic;
public class CareerTransfer
{
    public int Step = 0;
    public int HeroPos = 0;
    public int CurEvent = 0;
    public int LastResult = 0;
    public bool IsSuccess = false;
    public bool IsFinish = false;
    public int[] Nature = new int[4];///<4维性格
    public Dictionary<PromType, int> PromMap = new Dictionary<PromType, int>();///<属性变化值
    public List<int> EventList = new List<int>();///<节点记录
    public CareerTransfer()
    {
    }

    /// <summary>
    /// Maps each of the four nature values to its display name; any other value gives an empty
    /// string.
    /// </summary>
    public static string GetNatureName(NatureEnum type)
    {
        switch (type)
        {
            case NatureEnum.BaoZao:
                return "暴躁";
            case NatureEnum.ChouSi:
                return "愁思";
            case NatureEnum.LeGuan:
                return "乐观";
            case NatureEnum.LengJing:
                return "冷静";
            default:
                return string.Empty;
        }
    }

    public void Init(int pos, HeroItem heroItem)
    {
        Reset();
        HeroPos = pos;
        // Copies element by element into the fresh array Reset just allocated, so the session does
        // not share the hero's array.
        for (int i = 0; i < heroItem.Nature.Length; i++)
        {
            Nature[i] = heroItem.Nature[i];
        }
    }

    public void Reset()
    {
        Step = 0;
        HeroPos = 0;
        CurEvent = 0;
        Nature = new int[4];
        PromMap = new Dictionary<PromType, int>();
        EventList = new List<int>();
    }
    public void ReadFrom(System.IO.BinaryReader ios)
    {
        CurEvent = ios.ReadInt32();
        // Field order and widths must match the writer: int32 event, one-byte step, int16 slot,
        // then the nature array and the attribute map.
        Step = ios.ReadByte();
        HeroPos = ios.ReadInt16();
        Nature = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        PromMap = NetUtilsLogic.ReadPromDic(ios);
    }
}
