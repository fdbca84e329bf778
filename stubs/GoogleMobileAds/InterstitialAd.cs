// Stand-in for Google Mobile Ads' InterstitialAd: loaded once requested; showing it uses it up, and
// the player closes it (OnAdClosed) before the next frame or tap, unless it is destroyed while shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdClosed;

        private bool loaded;
        private bool shown;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                shown = true;
                Debug.Log("Interstitial shown");
                Host.Later(Close);
            }
        }

        private void Close()
        {
            if (shown)
            {
                shown = false;
                Debug.Log("Interstitial closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
            shown = false;
        }
    }
}
