/*
 * Holds one field-work blessing record, an int array and a promotion-type array read after the
 * base fields, plus a static fetcher slot shared by all instances.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary> 不与Excel表结构一致，这是外勤祝福值表 </summary>
public class CCareerBless : DescObject
{
    #region Serializable

    public PromType[] PromType { get; private set; }
    public int[] PromValue { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Values are read before types, the reverse of the property order, because the stream
        // layout decides the order.
        PromValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        PromType = NetUtilsLogic.ReadArrayPromSizeByte(ios);
    }

    #endregion

    # region Public

    static ICCareerBlessFetcher mFetcher = null;

    public static ICCareerBlessFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }

    #endregion
}
