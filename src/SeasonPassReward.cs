/*
 * Describes one season pass level with separate normal and VIP loot ids, and resolves each id to a
 * drop list on first request. The claim flags are plain public fields with no logic in this class.
 */
using System.Collections.Generic;

public class SeasonPassReward
{
    public SeasonPassReward(int level,int normalLoot,int vipLoot)
    {
        Level = level;
        NormalLoot = normalLoot;
        VIPLoot = vipLoot;
    }

    public int Level { get; private set; }

    public int NormalLoot { get; private set; }

    public int VIPLoot { get; private set; }

    public bool CanVIPRewarded;

    public bool CanNormalRewarderd;

    private List<GoodsDrop> mNormalDrops;

    /// <summary>
    /// Lazily built and cached. A loot id of 0 or less, or an id the loot table returns null for,
    /// gives an empty list. Later calls return the same list object without another lookup.
    /// </summary>
    public List<GoodsDrop> GetNormalDrops()
    {
        if (mNormalDrops == null)
        {
            if (NormalLoot > 0)
            {
                CLoot cLoot = CLoot.Fetcher.GetCLootByNoCopy(NormalLoot);
                mNormalDrops = cLoot != null ? cLoot.GetLootDrops() : new List<GoodsDrop>();
            }
            else
            {
                mNormalDrops = new List<GoodsDrop>();
            }
        }
        return mNormalDrops;
    }

    private List<GoodsDrop> mVipDrops;

    public List<GoodsDrop> GetVIPDrops()
    {
        if (mVipDrops == null)
        {
            if (VIPLoot > 0)
            {
                CLoot cLoot = CLoot.Fetcher.GetCLootByNoCopy(VIPLoot);
                mVipDrops = cLoot != null ? cLoot.GetLootDrops() : new List<GoodsDrop>();
            }
            else
            {
                mVipDrops = new List<GoodsDrop>();
            }
        }
        return mVipDrops;
    }
}
