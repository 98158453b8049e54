/*
 * Holds one row of the mail table. Serialize first lets DescObject read its base fields, then
 * reads the sender, the body text and three loot arrays from the same stream. The static Fetcher
 * can be replaced at any time, and other code reaches mail rows through it.
 */
using UnityEngine;
using System.IO;
using System;


//邮件常量表
public class CMail : DescObject {
	
    static ICMailFetcher mFetcher;

    public static ICMailFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            mFetcher = value;
        }
    }

    public string Context{
        get ;
        private set;
    }

    public string Sender{
        get ;
        private set;
    }

    public int[] LootType{
        get ;
        private set;
    }

    public int[] LootMisc{
        get ;
        private set;
    }

    public int[] LootNum{
        get ;
        private set;
    }

    public override void Serialize(BinaryReader ios){
        base.Serialize(ios);
        Sender = NetUtils.ReadUTF(ios);
        Context = NetUtils.ReadUTF(ios);
        // The loot arrays are read in the order type, num, misc, which differs from the order the
        // properties are declared in; this order must match the stream. LootType is read with
        // IntSizeEnum.Byte, and the other two are read with Int32.
        LootType = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        LootNum = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        LootMisc = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }
    
}
