/*
 * Keeps one ad controller alive across scenes. It serves banners and interstitials from either
 * Google Mobile Ads or Audience Network, chosen by the PlayerPrefs key "ad_type" (0 or unset means
 * Google, any other value Audience Network), and serves rewarded videos from Google regardless of
 * that key. Awake keeps the single instance and preloads the chosen network's ads, and Start hooks
 * the rewarded-video events. GooglShowRewardBasedVideo checks connectivity and then shows the
 * video or retries loading it. The reward events update UI in the "Home" scene and set static
 * flags on RMCRealisticMotorcycleController in any other scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AudienceNetwork;
using GoogleMobileAds.Api;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance to reach Awake; any later copy destroys its own GameObject there.
    /// </summary>
    public static AdsManager Instent = null;

    [SerializeField]
    public string FBBannerAdsID;

    AdView FBadView;

    [SerializeField]
    public string FBInterstitialAdsID;
    AudienceNetwork.InterstitialAd FBinterstitialAd;
    /// <summary>
    /// Set true only by the load callback of the current FBinterstitialAd and cleared after
    /// ShowInterstitial shows it, so it decides whether Show is called.
    /// </summary>
    bool FBInsterstitialisLoaded;


    [SerializeField]
    private string GooglebannerViewID;

    BannerView GooglebannerView;

    [SerializeField]
    public string GoogleInterstitialID;
    GoogleMobileAds.Api.InterstitialAd Googleinterstitial;

    [SerializeField]
    public string GoogleRewardBasedVideoID;
    RewardBasedVideoAd rewardBasedVideo;

    public static bool Completelevel;

    private int rewardAmunt;
    /// <summary>
    /// Counts retry passes in VideoRecst; it is reset to 0 when a video shows or when the retries
    /// give up.
    /// </summary>
    private int VideoCount;

    void Awake()
    {
        // The duplicate returns before requesting any ads, so only the kept instance loads them.
        if (Instent != null)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            Instent = this;
            DontDestroyOnLoad(gameObject);
        }

        // GetInt returns 0 for a missing key, so a fresh install uses Google. The Google branch
        // preloads only an interstitial here; its banner is created later by ShowBanner.
        if (PlayerPrefs.GetInt("ad_type") == 0)
        {
            GoogleRequestInterstitial();
        }
        else
        {
            FBLoadInterstitial();
            FBLoadBanner();
        }

    }
    void Start()
    {
        // Rewarded video always goes through Google's shared RewardBasedVideoAd, whatever
        // "ad_type" says, and the first video is preloaded right after the handlers are attached.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;

        GooglRequestRewardBasedVideo();

        print(" home ad is!!!!!!!!!!!!!!!!!!!!!" + PlayerPrefs.GetInt("is_home_ad", 1));

        // The default of 1 means an interstitial is attempted when the key was never saved; if
        // none is loaded yet, ShowInterstitial just requests one.
        if (PlayerPrefs.GetInt("is_home_ad", 1) == 1)
        {
            print("Home add is................");
            ShowInterstitial();
        }

    }
    #region FacebookFuntions
    public void FBLoadBanner()
    {
        // Any earlier banner view is disposed before a new one replaces the field.
        if (FBadView)
        {
            FBadView.Dispose();
        }

        FBadView = new AdView(FBBannerAdsID, AudienceNetwork.AdSize.BANNER_HEIGHT_50);

        FBadView.Register(this.gameObject);

        FBadView.AdViewDidLoad = (delegate ()
        {
            Debug.Log("Banner loaded.");
        });
        FBadView.AdViewDidFailWithError = (delegate (string error)
        {
            Debug.Log("Banner failed to load with error: " + error);
        });
        FBadView.AdViewWillLogImpression = (delegate ()
        {
            Debug.Log("Banner logged impression.");
        });
        FBadView.AdViewDidClick = (delegate ()
        {
            Debug.Log("Banner clicked.");
        });

        // This only loads the banner; ShowBanner decides when it appears, at the bottom.
        FBadView.LoadAd();
    }
    public void FBLoadInterstitial()
    {
        // A new interstitial replaces the field on every call, and only its own DidLoad callback
        // sets the loaded flag.
        this.FBinterstitialAd = new AudienceNetwork.InterstitialAd(FBInterstitialAdsID);
        this.FBinterstitialAd.Register(this.gameObject);

        this.FBinterstitialAd.InterstitialAdDidLoad = (delegate ()
        {
            Debug.Log("Interstitial ad loaded.");
            this.FBInsterstitialisLoaded = true;
        });
        this.FBinterstitialAd.InterstitialAdDidFailWithError = (delegate (string error)
        {
            Debug.Log("Interstitial ad failed to load with error: " + error);
        });
        this.FBinterstitialAd.InterstitialAdWillLogImpression = (delegate ()
        {
            Debug.Log("Interstitial ad logged impression.");
        });
        this.FBinterstitialAd.InterstitialAdDidClick = (delegate ()
        {
            Debug.Log("Interstitial ad clicked.");
        });

        FBinterstitialAd.LoadAd();
    }

    #endregion

    #region GoogleFuntions
    /// <summary>
    /// Every Google request (banner, interstitial, rewarded video) is built here with the single
    /// keyword "game".
    /// </summary>
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
                .AddKeyword("game")
                .Build();
    }
    private void GoogleRequestBanner()
    {
        if (GooglebannerView != null)
        {
            GooglebannerView.Destroy();
        }
        GooglebannerView = new BannerView(GooglebannerViewID, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);

        // Load a banner ad.
        GooglebannerView.LoadAd(CreateAdRequest());
    }
    private void GoogleRequestInterstitial()
    {
        if (Googleinterstitial != null)
        {
            Googleinterstitial.Destroy();
        }
        Googleinterstitial = new GoogleMobileAds.Api.InterstitialAd(GoogleInterstitialID);
        // The next interstitial is requested once this one is closed.
        Googleinterstitial.OnAdClosed += (sender, args) => GoogleRequestInterstitial();

        // Load the interstitial with the request.
        Googleinterstitial.LoadAd(CreateAdRequest());
    }
    /// <summary>
    /// Loads into the shared rewarded-video singleton; it is called from Start and again after each
    /// close, so the next video is preloading.
    /// </summary>
    private void GooglRequestRewardBasedVideo()
    {
        this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), this.GoogleRewardBasedVideoID);
    }
    /// <summary>
    /// Entry point for showing a rewarded video. The coroutines it starts expect a "PlayModeCanvas"
    /// in the active scene with "LoaderPanel" and "NoInterNetConnectionPanel" children.
    /// </summary>
    public void GooglShowRewardBasedVideo(int reward)
    {
        rewardAmunt = reward;
        StartCoroutine(checkInternetConnection());
    }

    IEnumerator checkInternetConnection()
    {

        // The fetched page is used only as a connectivity probe: any error hides the loader and
        // shows the no-connection panel with a message instead of trying the video.
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            GameObject.Find("PlayModeCanvas").transform.Find("LoaderPanel").gameObject.SetActive(false);
            GameObject.Find("PlayModeCanvas").transform.Find("NoInterNetConnectionPanel").gameObject.SetActive(true);
            GameObject.Find("PlayModeCanvas").transform.Find("NoInterNetConnectionPanel").GetChild(0).GetChild(0).GetComponent<Text>().text = "No InterNet Connection please try again";
        }
        else
        {
            if (rewardBasedVideo.IsLoaded())
            {
                GameObject.Find("PlayModeCanvas").transform.Find("LoaderPanel").gameObject.SetActive(false);
                rewardBasedVideo.Show();
            }
            else
            {
                // Connected but no video loaded yet, so the load-and-retry loop starts.
                StartCoroutine(VideoRecst());
            }
        }
    }
    /// <summary>
    /// Each pass requests a load, waits one second plus a frame, then checks. Trace: passes with
    /// VideoCount 0 through 9 each increment it and start a new pass, so pass 11 sees 10 and shows
    /// "Reward video ad is not ready yet", about 11 seconds after the first pass.
    /// </summary>
    IEnumerator VideoRecst()
    {
        rewardBasedVideo.LoadAd(CreateAdRequest(), GoogleRewardBasedVideoID);
        yield return new WaitForSeconds(1);
        // Yielding a plain bool in a Unity coroutine only waits one frame; it does not wait for
        // the load.
        yield return rewardBasedVideo.IsLoaded();
        if (rewardBasedVideo.IsLoaded())
        {
            GameObject.Find("PlayModeCanvas").transform.Find("LoaderPanel").gameObject.SetActive(false);
            rewardBasedVideo.Show();
            VideoCount = 0;
        }
        else
        {
            if (VideoCount < 10)
            {
                VideoCount += 1;
                StartCoroutine(VideoRecst());
            }
            else
            {
                VideoCount = 0;
                GameObject.Find("PlayModeCanvas").transform.Find("LoaderPanel").gameObject.SetActive(false);
                GameObject.Find("PlayModeCanvas").transform.Find("NoInterNetConnectionPanel").gameObject.SetActive(true);
                GameObject.Find("PlayModeCanvas").transform.Find("NoInterNetConnectionPanel").GetChild(0).GetChild(0).GetComponent<Text>().text = "Reward video ad is not ready yet";
            }

        }
    }

    /// <summary>
    /// Closing always preloads the next video. Outside Home, Rewardcloseddone is set only if
    /// Rewarddone is still false, that is, if the video closed before a reward event arrived.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoClosed event received");
        GooglRequestRewardBasedVideo();

        if (SceneManager.GetActiveScene().name != "Home")
        {
            if (RMCRealisticMotorcycleController.Rewarddone == false)
            {
                RMCRealisticMotorcycleController.Rewardcloseddone = true;
            }
        }
    }

    /// <summary>
    /// Outside Home, hides children 4 to 6 and shows children 7 and 8 of "GameOverPane", so it
    /// depends on that child order.
    /// </summary>
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        if (SceneManager.GetActiveScene().name != "Home")
        {
            MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
            LookAt.inst.Gameoverpanel.transform.Find("GameOverPane").transform.GetChild(4).gameObject.SetActive(false);
            LookAt.inst.Gameoverpanel.transform.Find("GameOverPane").transform.GetChild(5).gameObject.SetActive(false);
            LookAt.inst.Gameoverpanel.transform.Find("GameOverPane").transform.GetChild(6).gameObject.SetActive(false);
            LookAt.inst.Gameoverpanel.transform.Find("GameOverPane").transform.GetChild(7).gameObject.SetActive(true);
            LookAt.inst.Gameoverpanel.transform.Find("GameOverPane").transform.GetChild(8).gameObject.SetActive(true);
        }



    }

    /// <summary>
    /// In Home this shows the "GetCoin" object; elsewhere it sets Rewarddone, which
    /// HandleRewardBasedVideoClosed reads when the video closes.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (SceneManager.GetActiveScene().name == "Home")
        {
            GameObject.Find("PlayModeCanvas").transform.Find("GetCoin").gameObject.SetActive(true);
        }
        else
        {
            RMCRealisticMotorcycleController.Rewarddone = true;
        }
    }

    #endregion


    public void ShowInterstitial()
    {
        if (PlayerPrefs.GetInt("ad_type") == 0)
        {
            // None is requested yet when ad_type chose Audience Network at Awake.
            if (Googleinterstitial != null && Googleinterstitial.IsLoaded())
            {
                Googleinterstitial.Show();
            }
            else
            {
                print("Interstitial is not ready yet");
                // One not loaded yet, or failed, is asked for again; the request method destroys
                // the previous one first.
                GoogleRequestInterstitial();
            }

        }
        else
        {
            // Shows only a loaded ad and clears its flag, then always starts loading a fresh
            // interstitial, even when nothing was shown.
            if (FBInsterstitialisLoaded)
            {
                FBinterstitialAd.Show();
                FBInsterstitialisLoaded = false;
            }
            FBLoadInterstitial();
        }
    }
    public void ShowBanner()
    {
        if (PlayerPrefs.GetInt("ad_type") == 0)
        {
            // Each call creates a new Google banner at the bottom, destroying any earlier one; the
            // Audience Network path shows the view loaded in Awake, or a new one once DestroyBanner
            // disposed it.
            GoogleRequestBanner();
        }
        else
        {
            if (!FBadView)
            {
                FBLoadBanner();
            }
            // The view created in FBLoadBanner is placed at the bottom of the screen.
            FBadView.Show(AudienceNetwork.AdPosition.BOTTOM);
        }
    }
    /// <summary>
    /// Releases the banner of both networks, whichever exist, without checking "ad_type".
    /// </summary>
    public void DestroyBanner()
    {
        if (FBadView)
        {
            FBadView.Dispose();
        }

        Debug.Log("AdViewTest was destroyed!");

        if (GooglebannerView != null)
        {
            GooglebannerView.Destroy();
        }
    }
}
