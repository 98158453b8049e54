// Plain stand-in of the ByteDance (Pangle) Union ad SDK's loading side (SDK, AdNative, AdSlot, AdOrientation)
// for the .NET build: no ad network. A load fails ("no ad") unless a test sets SDK.HasRewardAd; then it
// answers with a loaded and cached RewardVideoAd.
namespace ByteDance.Union
{
    public static class SDK
    {
        public static bool HasRewardAd;    // set by a test's own call: loads succeed and shown ads reward

        public static AdNative CreateAdNative()
        {
            return new AdNative();
        }
    }

    public sealed class AdNative
    {
        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            if (!SDK.HasRewardAd)
            {
                listener.OnError(20001, "no ad");
                return;
            }
            listener.OnRewardVideoAdLoad(new RewardVideoAd(adSlot));
            listener.OnRewardVideoCached();
        }
    }

    public enum AdOrientation { Vertical, Horizontal }

    public sealed class AdSlot
    {
        internal string CodeId;
        internal string RewardName;
        internal int RewardAmount;

        public sealed class Builder
        {
            AdSlot mSlot = new AdSlot();

            public Builder SetCodeId(string codeId) { mSlot.CodeId = codeId; return this; }
            public Builder SetSupportDeepLink(bool support) { return this; }
            public Builder SetImageAcceptedSize(int width, int height) { return this; }
            public Builder SetRewardName(string name) { mSlot.RewardName = name; return this; }
            public Builder SetRewardAmount(int amount) { mSlot.RewardAmount = amount; return this; }
            public Builder SetUserID(string userId) { return this; }
            public Builder SetMediaExtra(string extra) { return this; }
            public Builder SetOrientation(AdOrientation orientation) { return this; }
            public AdSlot Build() { return mSlot; }
        }
    }
}
