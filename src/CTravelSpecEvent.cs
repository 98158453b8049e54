/*
 * Holds one special travel event row read from a binary stream: texts, button labels, a failure
 * type with its int parameters, a sort key, and small event ids, map names and icons, plus a
 * static fetcher slot.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary> 不与Excel表结构一致，这是行商路上的特殊事件表 </summary>
public class CTravelSpecEvent : DescObject
{
    public enum FailType
    {
        None = 0,
        ChangeHp = 1,
        ChangProgress = 2,
        ConsumeWealth = 3,  //消耗金币
    }

    #region Serializable

    public string Desc { get; private set; }
    public string[] Button { get; private set; }
    public string SuccessDesc { get; private set; }
    public string FailDesc { get; private set; }
    public FailType FailEnum { get; private set; }
    public int[] FailPrarm { get; private set; }
    /// <summary>
    /// Sort is a public field rather than a property, so unlike the other members any code can
    /// overwrite it after Serialize.
    /// </summary>
    public int Sort;
    public int[] SmallEventIds { get; private set; }
    public string[] MapNames { get; private set; }
    public string[] SmallEventIcons { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        FailEnum = (FailType)ios.ReadByte();
        Sort = ios.ReadInt32();
        FailPrarm = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        FailDesc = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
        SuccessDesc = NetUtils.ReadUTF(ios);
        Button = NetUtils.ReadStrArray(ios);
        // SmallEventIds, MapNames and SmallEventIcons are read one after another, with no check
        // that their lengths match.
        SmallEventIds = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        MapNames = NetUtils.ReadStrArray(ios);
        SmallEventIcons = NetUtils.ReadStrArray(ios);
    }

    #endregion

    # region Public

    static ICTravelSpecEventFetcher mFetcher = null;

    public static ICTravelSpecEventFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }

    #endregion
}
