/*
 * Holds one planting cell read from a stream, with timing checks against the seed table. The wait
 * before harvest is GrowTime until the first harvest and MatureTime after it, measured from
 * LastHarvestTime against the current millisecond timestamp.
 */
using System.IO;

/// <summary>
/// 植物栅格
/// </summary>
public class FoodPlantGrid
{
    /// <summary>
    /// 位置，从上往下竖着来
    /// </summary>
    public int Pos;
    /// <summary>
    /// 产物
    /// </summary>
    public int SeedIdx;
    /// <summary>
    /// 收获时间
    /// </summary>
    public long LastHarvestTime;
    /// <summary>
    /// 收获次数
    /// </summary>
    public int HarvestNum;
    
    public void ReadFrom(BinaryReader ios)
    {
        Pos = ios.ReadByte();
        HarvestNum = ios.ReadByte();
        SeedIdx = ios.ReadInt32();
        LastHarvestTime = ios.ReadInt64();
    }

    public bool CanHarvest()
    {
        CFoodSeed cSeed = CFoodSeed.Fetcher.GetCFoodSeedNoCopy(SeedIdx);
        if (cSeed == null)
        {
            return false;
        }
        int time = HarvestNum == 0 ? cSeed.GrowTime : cSeed.MatureTime;
        // Strictly greater, so the cell is not ready at the exact moment the wait ends.
        return AppTimer.CurTimeStampMsSecond - LastHarvestTime > time;
    }

    public long GetNextHarvestTime()
    {
        CFoodSeed cSeed = CFoodSeed.Fetcher.GetCFoodSeedNoCopy(SeedIdx);
        if (cSeed == null)
        {
            // -1 means either an unknown seed or a cell that is already ready.
            return -1;
        }
        int time = HarvestNum == 0 ? cSeed.GrowTime : cSeed.MatureTime;
        if (AppTimer.CurTimeStampMsSecond - LastHarvestTime > time)
        {
            return -1;
        }
        else
        {
            return LastHarvestTime + time;
        }
    }

    public int CalcUseDiamond(CFoodSeed foodSeed)
    {
        long time = AppTimer.CurTimeStampMsSecond - LastHarvestTime;
        int total = 0;
        if (HarvestNum == 0)
        {
            total += foodSeed.GrowTime;
            // Remaining work is GrowTime plus one MatureTime per harvest still to come. Example:
            // Grow 100, Mature 50, MatureNumber 3, HarvestNum 0 gives 250; with 40 elapsed, 210
            // goes to GetAccelerateCost.
            total += foodSeed.MatureTime * foodSeed.MatureNumber;
        }
        else
        {
            total += foodSeed.GrowTime;
            total += foodSeed.MatureTime * (foodSeed.MatureNumber - HarvestNum + 1);
        }
        long remainTime = total - time;
        return GameUtils.GetAccelerateCost(remainTime);
    }
}
