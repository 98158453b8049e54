/*
 * Holds a dialog's text and its button labels read from binary data; its fetcher can be assigned
 * only once.
 */
using System.IO;

/*
 * 弹窗
 * 
 */

public class CDialog : DescObject
{
    private static ICDialogFetcher mFetcher;

    public static ICDialogFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            if (CDialog.mFetcher == null)
            {
                CDialog.mFetcher = value;
            }
        }
    }

    public string Desc { get; private set; }

    public string[] Button { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        Desc = NetUtils.ReadUTF(ios);
        // A one-byte count comes before the labels, so a dialog has at most 255 buttons, each read
        // as a NetUtils string.
        int size = ios.ReadByte();
        Button = new string[size];
        for (int i = 0; i < size; i++)
        {
            Button[i] = NetUtils.ReadUTF(ios);
        }
    }
}
