/*
 * Holds one row of the mind-tree map table. Its script text is read by Serialize and then
 * transformed byte by byte before GetContent hands it out. The copy constructor carries Content
 * over as well as the base fields.
 */
using UnityEngine;
using System.IO;


//心法常量表
public class CMindTreeMap : DescObject {
    static ICMindTreeMapFetcher mFetcher;

    public static ICMindTreeMapFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            // Only the first non-null assignment takes effect. Later sets are silently ignored, so
            // the fetcher cannot be swapped once it is in place.
            if (mFetcher==null)
            {
                mFetcher = value;
            }
        }
    }

    public CMindTreeMap() { }

    public CMindTreeMap(CMindTreeMap origin)
        :base(origin) {
        Content = origin.Content;
    }

   
    string Content;

    /// <summary>
    /// The map's script as Serialize leaves it (MindTreeMapCtrl reads it)
    /// </summary>
    public string GetContent() {
        return Content;
    }
    

    public override void Serialize(BinaryReader ios) {
        base.Serialize(ios);
        Content=NetUtils.ReadUTF(ios);
        byte[] array = System.Text.Encoding.UTF8.GetBytes(Content);
        for (int i = 0; i < array.Length;i++ )
        {
            // Each UTF-8 byte is XORed with (i % 21 | 18), so the mask repeats every 21 bytes. For
            // example, index 0 uses 18, index 5 uses 5|18 = 23, and index 21 wraps back to 18.
            array[i] =(byte)( array[i] ^ (i%21 | 18));
        }
        Content = System.Text.Encoding.UTF8.GetString(array);
    }
}
