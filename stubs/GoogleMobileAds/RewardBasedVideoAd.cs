// Stand-in for Google Mobile Ads' shared reward video: loaded once requested; showing it uses it up
// and raises OnAdOpening, OnAdRewarded and OnAdClosed, in that order.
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
            Debug.Log("Reward video shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
