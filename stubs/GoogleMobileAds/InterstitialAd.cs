// Stand-in for Google Mobile Ads' InterstitialAd: loaded once requested; showing it uses it up.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool loaded;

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
                Debug.Log("Interstitial shown");
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
