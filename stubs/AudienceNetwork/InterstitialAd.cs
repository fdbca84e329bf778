// Stand-in for Audience Network's InterstitialAd: a requested ad loads at once; showing it is
// written to the log and uses it up.
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick;

        private bool loaded;

        public InterstitialAd(string placementId)
        {
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            loaded = true;
            InterstitialAdDidLoad?.Invoke();
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("Interstitial shown");
            InterstitialAdWillLogImpression?.Invoke();
        }
    }
}
