// Stand-in for Google Mobile Ads' BannerView: a loaded banner shows at once, written to the log.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly AdPosition position;
        private bool destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            if (!destroyed)
            {
                Debug.Log("Banner shown at " + position);
            }
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }
}
