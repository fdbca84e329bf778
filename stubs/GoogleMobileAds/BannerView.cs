// Stand-in for Google Mobile Ads' BannerView: a loaded banner shows at once, written to the log.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("Banner shown at " + position);
        }

        public void Destroy()
        {
        }
    }
}
