/*
 * Holds one pass-level row of the given Type with level thresholds read from a stream, and maps an
 * experience total to a level index by scanning those thresholds.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary> 不与Excel表结构一致，这是外勤通行证等级表 </summary>
public class CCareerPassLevel : DescObject
{
    #region Serializable

    /// <summary> 1是勤奋的外勤，2是功勋的外勤，3是热爱的外勤 </summary>
    public int Type { get; private set; }
    public int[] LevelExp { get; private set; }
    public int[] AttSpell { get; private set; }
    

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Type = ios.ReadByte();
        // AttSpell comes before LevelExp in the stream even though it is declared after it.
        AttSpell = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        LevelExp = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    #endregion

    # region Public

    static ICCareerPassLevelFetcher mFetcher = null;

    public static ICCareerPassLevelFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }

    /// <summary>
    /// Returns the first index whose threshold is -1 or above exp: with LevelExp {100, 300, -1},
    /// exp 150 gives 1 and exp 500 gives 2. If exp reaches every threshold and none is -1, or the
    /// array is empty, the result falls back to 0.
    /// </summary>
    public int GetLevelIndex(int exp)
    {
        for(int i = 0; i < LevelExp.Length; i++)
        {
            if(LevelExp[i] == -1 || exp < LevelExp[i])
            {
                return i;
            }
        }
        return 0;
    }

    #endregion
}
