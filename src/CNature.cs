/*
 * Holds one row of the nature table: its type, maximum level and icon, read after the DescObject
 * base fields. The Fetcher can only be assigned once.
 */
using UnityEngine;
using System.IO;

//天资常量表
public class CNature : DescObject {
    static ICNatureFetcher mFetcher;

    public static ICNatureFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            // Only the first non-null assignment takes effect, and later sets are ignored.
            if (mFetcher == null)
            {
                mFetcher = value;
            }
        }
    }


    public NatureEnum Type {
        get;
        private set;
    }

    public int MaxLevel {
        get;
        private set;
    }

    public string Icon {
        get;
        private set;
    }
    public override void Serialize(BinaryReader ios) {
        base.Serialize(ios);
        // Type is read as a single byte and cast to NatureEnum without any range check. MaxLevel
        // follows as a 16-bit value.
        Type = (NatureEnum)ios.ReadByte();
        MaxLevel = ios.ReadInt16();
        Icon= NetUtils.ReadUTF(ios);
    }
}
