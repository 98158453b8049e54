/*
 * Wraps a Java ad object in a sealed class whose query methods return fixed defaults: zero expiry,
 * not shown, and zero eCPM.
 */
using UnityEngine;

namespace GDT.Union {
    public sealed class RewardVideoAd {
        private readonly AndroidJavaObject ad;

        public bool IsCached;
        internal RewardVideoAd(AndroidJavaObject ad) {
            this.ad = ad;
        }

        public long getExpireTimestamp() {
            return 0;
        }

        public bool hasShown() {
            return false;
        }

        public int getECPM() {
            return 0;
        }
    }
}
