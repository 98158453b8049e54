/*
 * Pairs a rewarded video ad with its play count and preload flag.
 */
using GDT.Union;
public class UnionRewardAds
{
    public ByteDance.Union.RewardVideoAd RewardAd;       //广告数据
    public int PlayCount;               //播放次数
    public bool IsCached;               //是否预加载广告
    public UnionRewardAds(  ByteDance.Union.RewardVideoAd ad)
    {
        RewardAd = ad;
    }
}
