// Stand-in for Audience Network's banner AdView: a requested ad loads at once; showing it is
// written to the log.
using UnityEngine;

namespace AudienceNetwork
{
    public class AdView
    {
        public FBAdViewBridgeCallback AdViewDidLoad;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        public FBAdViewBridgeCallback AdViewWillLogImpression;
        public FBAdViewBridgeCallback AdViewDidClick;

        private bool loaded;
        private bool disposed;

        /// <summary>
        /// The placement id and size are ignored.
        /// </summary>
        public AdView(string placementId, AdSize size)
        {
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            loaded = true;
            AdViewDidLoad?.Invoke();
        }

        public void Show(AdPosition position)
        {
            if (disposed || !loaded)
            {
                return;
            }
            Debug.Log("Banner shown at " + position);
            AdViewWillLogImpression?.Invoke();
        }

        public void Dispose()
        {
            // Only flags the view; the SDK's Dispose destroys its native banner.
            disposed = true;
        }

        public static implicit operator bool(AdView adView)
        {
            return adView is not null && !adView.disposed;
        }
    }
}
