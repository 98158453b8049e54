/*
 * Data for one spell effect, read from a binary stream as a DescObject. It describes which effect
 * asset to show, how it moves, its delay, scale and color text, and its start and end offsets.
 * SpellEffectRunner reads these values, and a write-once static fetcher serves lookups by name.
 */
using System.IO;
using UnityEngine;

public interface ISpellEffectFetcher
{
    SpellEffect GetSpellEffectByNoCopy(string name);
}

public class SpellEffect : DescObject
{
    public enum EffectMoveEnum
    {
        None = 0,
        CenterScreen = 1,
        OnSelf=2,
        OnAim=3,
        SelfToEndPos=4,
        SelfToAim = 5,
        AimToSelf = 6,
    }

    public enum ModelPosEnum
    {
        Top = 0,
        Middle = 1,
        Bottom = 2,
        /// <summary>
        /// Lowercase top is an alias with the same value, 0, as Top.
        /// </summary>
        top = Top,
    }
    
    private static ISpellEffectFetcher mFetcher = null;
    public static ISpellEffectFetcher SpellEffectFetcher
    {
        get { return mFetcher; }
        set
        {
            // Only the first non-null fetcher is kept; later assignments are ignored.
            if (null == mFetcher)
            {
                mFetcher = value;
            }
        }
    }
    private string mSource;
    private string mDesc;
    private EffectMoveEnum mMoveType;
    private float mMoveTime;
    private float mDelay;
    private string mStartMisc;
    private string mEndMisc;
    private float mScale;
    private string mColor;
    private bool mIsRotDir;

    public override void Serialize(BinaryReader ios)
    {
        // Read order is fixed: a move-type byte, then three floats (move time, delay, scale), then
        // five UTF strings.
        base.Serialize(ios);
        mMoveType = (EffectMoveEnum)ios.ReadByte();
        mMoveTime = ios.ReadSingle();
        mDelay = ios.ReadSingle();
        mScale = ios.ReadSingle();
        mDesc = NetUtils.ReadUTF(ios);
        mSource = NetUtils.ReadUTF(ios);
        mStartMisc = NetUtils.ReadUTF(ios);
        mEndMisc = NetUtils.ReadUTF(ios);
        mColor = NetUtils.ReadUTF(ios);
    }

    public string Source
    {
        get { return mSource; }
    }

    public string Desc
    {
        get { return mDesc; }
    }

    public EffectMoveEnum MoveType
    {
        get { return mMoveType; }
    }

    public float MoveTime
    {
        get { return mMoveTime; }
    }

    public float Delay
    {
        get { return mDelay; }
    }

    public string StartMisc
    {
        get { return mStartMisc; }
    }

    public string EndMisc
    {
        get { return mEndMisc; }
    }

    public float Scale
    {
        get { return mScale; }
    }

    public string Color
    {
        get { return mColor; }
    }

    public bool IsRotDir
    {
        get { return mIsRotDir; }
    }

    public Vector3 GetStartPosOffset()
    {
        // Builds the start offset from pipe-separated ints, so "10|-5" gives (10, -5, 0); fewer
        // than two values gives zero.
        int[] data_misc = mStartMisc.SplitToIntArray('|');
        if (data_misc.Length < 2)
        {
            return Vector3.zero;
        }
        return new Vector3(data_misc[0], data_misc[1], 0);
    }
    public Vector3 GetEndPosOffset()
    {
        // Same parsing for the end offset, which the runner uses as the move target.
        int[] data_misc = mEndMisc.SplitToIntArray('|');
        if (data_misc.Length < 2)
        {
            return Vector3.zero;
        }
        return new Vector3(data_misc[0], data_misc[1], 0);
    }

    public static SpellEffect Init(string name, int delay, string source, EffectMoveEnum moveTy, int useTime, string subEffect, int[] startPosOff, int[] endPosOff)
    {
        // Fills only name, source, move type and move time, with useTime stored as float seconds.
        return new SpellEffect() { Name = name, mSource = source, mMoveType = moveTy, mMoveTime = useTime };
    }
}
