/*
 * Reads one battle result from a stream: a 16-bit group key, a win flag, then a 32-bit battle
 * index.
 */
using System.IO;

public class DoubleRaceResultInfo
{
    public int BattleGroupKey;
    public int BattleIdx;
    public bool Result;

    public void ReadFrom(BinaryReader ios)
    {
        BattleGroupKey = ios.ReadInt16();
        Result = ios.ReadBoolean();
        BattleIdx = ios.ReadInt32();
    }
}
