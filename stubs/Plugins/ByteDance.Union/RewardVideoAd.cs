// Plain stand-in of the ByteDance (Pangle) Union ad SDK's rewarded video and listener types for the .NET
// build: showing an ad reports OnAdShow at once and, on the next frame (as a device would, later), the video
// end with its reward and the close; without SDK.HasRewardAd it closes without reward.
using DG.Tweening;

namespace ByteDance.Union
{
    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IDislikeInteractionListener { }

    public sealed class DislikeInteractionCallback
    {
        IDislikeInteractionListener mListener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            mListener = listener;
        }
    }

    public sealed class RewardVideoAd
    {
        AdSlot mSlot;
        IRewardAdInteractionListener mListener;

        internal RewardVideoAd(AdSlot slot)
        {
            mSlot = slot;
        }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener)
        {
            mListener = listener;
        }

        public void ShowRewardVideoAd()
        {
            IRewardAdInteractionListener listener = mListener;
            if (listener == null)
                return;
            listener.OnAdShow();
            DOTween.To(x => { }, 0f, 1f, 0f).onComplete = () =>
            {
                if (SDK.HasRewardAd)
                {
                    listener.OnVideoComplete();
                    listener.OnRewardVerify(true, mSlot.RewardAmount, mSlot.RewardName);
                }
                listener.OnAdClose();
            };
        }
    }
}
