/*
 * Data for one spell action, either read from a binary stream as a DescObject or built with Init.
 * A write-once static fetcher looks actions up by name. SpellActionRunner reads the delay, action
 * type, misc string and time.
 */
using System.IO;
using UnityEngine;

public interface ISpellActionFetcher
{
    SpellAction GetSpellActionByNoCopy(string name);
}

public class SpellAction : DescObject
{

    public enum AimEnum
    {
        None = 0,
        Hero = 1,
        Camera = 2,
        Effect = 3,
    }

    public enum ActionEnum
    {
        Scale = 0,
        Color = 1,
        Shock = 2,
        Pos = 3,
        PosToAim = 4,
        ShockCam=5,
    }

    private static ISpellActionFetcher mFetcher = null;
    public static ISpellActionFetcher SpellActionFetcher
    {
        get { return mFetcher; }
        set
        {
            // Only the first non-null assignment is kept; later sets are ignored.
            if (null == mFetcher)
            {
                mFetcher = value;
            }
        }
    }
    private string mDesc;
    private AimEnum mAimType;
    private ActionEnum mActionType;
    private string mActionMisc;
    private float mDelay;
    private float mTime;
    private int mCurve;
    private float mPlayEffectTime;

    public override void Serialize(BinaryReader ios)
    {
        // Field order must match the stream: three bytes, then three floats, then two UTF strings.
        base.Serialize(ios);
        mAimType = (AimEnum)ios.ReadByte();
        mActionType = (ActionEnum)ios.ReadByte();
        mCurve = ios.ReadByte();

        mDelay = ios.ReadSingle();
        mTime = ios.ReadSingle();
        mPlayEffectTime = ios.ReadSingle();
        mDesc = NetUtils.ReadUTF(ios);
        mActionMisc = NetUtils.ReadUTF(ios);
    }

    public float Delay
    {
        get { return mDelay; }
    }

    public ActionEnum MyActionType
    {
        get { return mActionType; }
    }

    public string ActionMisc
    {
        get { return mActionMisc; }
    }

    public float Time
    {
        get { return mTime; }
    }

    public int Curve
    {
        get { return mCurve; }
    }

    public Vector3 TryGetMiscVector3()
    {
        // Parses the misc string as pipe-separated ints, so "2|3" gives (2, 3, 0); fewer than two
        // values gives zero, and extra values are ignored.
        int[] data_misc = ActionMisc.SplitToIntArray('|');
        if (data_misc.Length < 2)
        {
            return Vector3.zero;
        }
        return new Vector3(data_misc[0], data_misc[1], 0);
    }
    public static SpellAction Init(string name, int delay, ActionEnum actionTy, string actionMisc, int time)
    {
        // Sets only name, delay, type, misc and time; the int delay and time become float seconds.
        return new SpellAction() { Name = name, mDelay = delay, mActionType = actionTy, mActionMisc = actionMisc, mTime = time };
    }
}
