// Stand-in for Google Mobile Ads' shared reward video: loaded once requested; showing it uses it up
// and raises OnAdOpening, OnAdRewarded and OnAdClosed, in that order; one closed early gives no reward.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        private bool loaded;

        /// <summary>Set by the host: the player closes the next video before its end.</summary>
        public bool ClosedEarly { get; set; }

        private RewardBasedVideoAd()
        {
        }

        // The engine host starts each session with a fresh instance, so handlers of old scenes go.
        internal static void Reset()
        {
            Instance = new RewardBasedVideoAd();
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            bool rewarded = !ClosedEarly;
            ClosedEarly = false;
            Debug.Log(rewarded ? "Reward video shown" : "Reward video closed early");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            if (rewarded)
            {
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            }
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
