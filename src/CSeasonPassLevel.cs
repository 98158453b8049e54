/*
 * Holds one season pass level row pairing a level number with an experience value, read from a
 * binary stream, plus a static fetcher slot.
 */
using System;
using System.IO;
using UnityEngine;


/// <summary> 不与Excel表结构一致，这是赛季通行证等级 </summary>
public class CSeasonPassLevel : DescObject
{
    #region Serializable

    public int Level { get; private set; }
    public int Exp { get; private set; }

    

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Exp is read before Level, and both are four-byte integers.
        Exp = ios.ReadInt32();
        Level = ios.ReadInt32();
    }

    #endregion

    #region Public

    static ICSeasonPassLevelFetcher mFetcher = null;

    public static ICSeasonPassLevelFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }

    #endregion
}
