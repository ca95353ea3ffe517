/*
 * Runs the game's adverts as one object that survives scene loads. InitaliseAds must be called
 * first: it copies the Android IDs from AddSettings, then sets up an AdMob banner, an AdMob
 * full-screen ad and Unity Ads video. The banner and full-screen ads load themselves and reload
 * after a failure or a close, and a timer retries a banner request or full-screen ad that was put
 * off while offline.
 * Callers check the loaded queries before showing a full-screen or video ad, and learn the outcome
 * through the static AdViewed event, whose single argument object is reused and updated before
 * each raise.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdControler : MonoBehaviour
{
    #region Fields

    private string AddMobBannerID;
    private string AddMobInterstitialID;
    private string UnityAddID;

    /// <summary>
    /// Unity Ads placement IDs; ShowVideoAdds and IsUnityVideoAddLoaded pick the first for
    /// AdType.Video1 and the second for every other type.
    /// </summary>
    private string UnityVideoAd1 = "video";
    private string UnityVideoAd2 = "rewardedVideo";

    /// <summary>
    /// Created once in InitaliseAds and reused for every raise, so handlers always receive the same
    /// changing instance and must copy any values they want to keep.
    /// </summary>
    private AdLoadedEventArgs adLoadedEventArgs;
    private AdViewedEventArgs adViewedEventArgs;

    public AddSettings AddSettings;

    public static AdControler Instance = null;
    /// <summary>
    /// Static mirror of banner visibility, set only by ShowBannerAdds and HideBannerAdds.
    /// </summary>
    public static bool IsBannerAdShowing = false;

    private BannerView addMobBanner;
    /// <summary>
    /// Set when a banner request is made offline; NetworkConnectionCheck polls it and retries once
    /// the device is online.
    /// </summary>
    private bool addMobBannerQueue = false;

    private InterstitialAd addMobInterstitial;
    /// <summary>
    /// Set when the interstitial is created offline; NetworkConnectionCheck polls it and creates
    /// the interstitial once the device is online.
    /// </summary>
    private bool addMobInterstitialQueue = false;

    #endregion

    #region Event Related

    public static event EventHandler<AdLoadedEventArgs> AdLoaded;
    protected void OnAdLoaded(AdLoadedEventArgs args)
    {
        //Raise the event in a thread-safe manner using the ?. operator.
        AdLoaded?.Invoke(this, args);
    }

    public static event EventHandler<AdViewedEventArgs> AdViewed;
    protected void OnAdViewed(AdViewedEventArgs args)
    {
        //Raise the event in a thread-safe manner using the ?. operator.
        AdViewed?.Invoke(this, args);
    }

    #endregion

    #region Main

    private void Awake()
    {
        // Keeps the first instance as Instance; any later copy, such as one in a reloaded scene,
        // destroys its own game object.
        if (Instance == null)
            Instance = this;
        else if (Instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    public void InitaliseAds()
    {
        AddMobBannerID = AddSettings.AndroidAddMobBannerID;
        AddMobInterstitialID = AddSettings.AndroidAddMobInterstitialID;
        UnityAddID = AddSettings.AndroidUnityAddID;

        adLoadedEventArgs = new AdLoadedEventArgs();
        adViewedEventArgs = new AdViewedEventArgs();

        // The IDs and argument objects above must be set before these calls, because they are read
        // when the ads are created and when their callbacks raise events.
        InitaliseBannerAdds();

        InitaliseInterstitialAdds();

        InitaliseVideoAdds();

        // The first check runs 2 seconds after initialising, then every 5 seconds for the life of
        // the object.
        InvokeRepeating("NetworkConnectionCheck", 2.0f, 5f);
    }

    private void NetworkConnectionCheck()
    {
        // While offline the queue flags stay set and the next tick tries again.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        if (addMobBannerQueue == true)
            RequestBannerAds();

        if (addMobInterstitialQueue == true)
            InitaliseInterstitialAdds();
    }

    public void DummyInitalise()
    {
    }

    private void DummyRefresh()
    {
    }

    #endregion

    #region Admob - Banner

    private void InitaliseBannerAdds()
    {
        // A smart banner pinned to the top of the screen; OnAdmobBannerLoaded shows it once a load
        // succeeds, not this method.
        addMobBanner = new BannerView(AddMobBannerID, AdSize.SmartBanner, AdPosition.Top);

        addMobBanner.OnAdLoaded += OnAdmobBannerLoaded;
        addMobBanner.OnAdFailedToLoad += OnAdmobBannerFailedToLoad;

        RequestBannerAds();
    }

    private void RequestBannerAds()
    {
        // An offline request is not sent but queued for NetworkConnectionCheck; an online request
        // clears the queue flag first.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            addMobBannerQueue = true;
            return;
        }
        else
            addMobBannerQueue = false;

        AdRequest request = new AdRequest.Builder()
                 .Build();
        if (addMobBanner != null)
            addMobBanner.LoadAd(request);
    }

    private void ShowBannerAdds()
    {
        if (addMobBanner != null)
        {
            IsBannerAdShowing = true;
            addMobBanner.Show();
        }
    }

    private void HideBannerAdds()
    {
        if (addMobBanner != null)
        {
            IsBannerAdShowing = false;
            addMobBanner.Hide();
        }
    }

    public void DestroyBannerAdds()
    {
        HideBannerAdds();

        if (addMobBanner != null)
        {
            addMobBanner.OnAdLoaded -= OnAdmobBannerLoaded;
            addMobBanner.OnAdFailedToLoad -= OnAdmobBannerFailedToLoad;
            addMobBanner.Destroy();
            addMobBanner = null;
        }
    }

    /// <summary>
    /// Every successful load shows the banner, including loads that follow a failure retry.
    /// </summary>
    private void OnAdmobBannerLoaded(object sender, EventArgs args)
    {
        ShowBannerAdds();
    }

    /// <summary>
    /// Retries at once; if the device is offline the request is queued instead.
    /// </summary>
    private void OnAdmobBannerFailedToLoad(object sender, EventArgs args)
    {
        RequestBannerAds();
    }

    #endregion

    #region Admob - Interstitial

    private void InitaliseInterstitialAdds()
    {
        // Create an interstitial.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            addMobInterstitialQueue = true;
            return;
        }
        else
            addMobInterstitialQueue = false;

        // Handlers are attached here and detached by DestroyInterstitialAdds, so the failure path
        // can recreate the ad without adding duplicate handlers.
        addMobInterstitial = new InterstitialAd(AddMobInterstitialID);

        // Register for ad events.
        addMobInterstitial.OnAdLoaded += OnAdmobInterstitialLoaded;
        addMobInterstitial.OnAdFailedToLoad += OnAdmobInterstitialFailedToLoad;
        addMobInterstitial.OnAdClosed += OnAdmobInterstitialClosed;

        // Load the interstitial with the request.

        AdRequest request = new AdRequest.Builder().Build();
        addMobInterstitial.LoadAd(request);
    }

    private void OnAdmobInterstitialLoaded(object sender, EventArgs args)
    {
        OnAdLoaded(adLoadedEventArgs);
    }

    private void OnAdmobInterstitialFailedToLoad(object sender, EventArgs args)
    {
        if (addMobInterstitial != null)
        {
            // Destroying and then recreating builds a fresh ad object with a new load request
            // instead of reloading the old one.
            DestroyInterstitialAdds();
            InitaliseInterstitialAdds();
        }
    }

    private void OnAdmobInterstitialClosed(object sender, EventArgs args)
    {
        if (addMobInterstitial != null)
        {
            // Reports the close to AdViewed listeners, then preloads the next interstitial on the
            // same object so a later ShowInterstitialAdds has one ready.
            adViewedEventArgs.CurrentAddType = AdType.FullScreen;
            adViewedEventArgs.CurrentViewedStatus = ViewedStatus.Closed;
            OnAdViewed(adViewedEventArgs);
            Debug.Log("OnAdmobInterstitialClosed");
            //Request new add
            AdRequest request = new AdRequest.Builder().Build();
            addMobInterstitial.LoadAd(request);
        }
    }

    public void ShowInterstitialAdds()
    {
        if (addMobInterstitial != null)
        {
            // An unloaded ad is skipped without notice; callers can check IsInterstitialAddsLoaded
            // first.
            if (addMobInterstitial.IsLoaded())
            {
                addMobInterstitial.Show();
                Debug.Log("ShowInterstitialAdds");
            }
        }
    }

    public bool IsInterstitialAddsLoaded()
    {
        bool showInterstitial = false;
        if (addMobInterstitial != null)
        {
            if (addMobInterstitial.IsLoaded())
            {
                showInterstitial = true;
            }
        }
        return showInterstitial;
    }

    public void DestroyInterstitialAdds()
    {
        addMobInterstitialQueue = false;
        if (addMobInterstitial != null)
        {
            addMobInterstitial.OnAdLoaded -= OnAdmobInterstitialLoaded;
            addMobInterstitial.OnAdFailedToLoad -= OnAdmobInterstitialFailedToLoad;
            addMobInterstitial.OnAdClosed -= OnAdmobInterstitialClosed;
            addMobInterstitial.Destroy();
            addMobInterstitial = null;
        }
    }

    #endregion

    #region Unity Add - Video / Ad Based

    /// <summary>
    /// Thin views of the Unity Ads static state, read fresh on every access.
    /// </summary>
    public bool isUnityAddPlaying
    {
        get
        {
            return Advertisement.isShowing;
        }
    }

    public bool isUnityAddSupported
    {
        get
        {
            return Advertisement.isSupported;
        }
    }

    public bool isUnityAddInitialized
    {
        get
        {
            return Advertisement.isInitialized;
        }
    }

    private void InitaliseVideoAdds()
    {
        // Initialisation is skipped on unsupported platforms, when already initialised, or without
        // a game ID; the second argument of Initialize turns test mode off.
        if (Advertisement.isSupported == false)
            return;

        if (Advertisement.isInitialized == true)
            return;

        if (string.IsNullOrEmpty(UnityAddID))
            return;

        Advertisement.Initialize(UnityAddID, false);
    }

    public void ShowVideoAdds(AdType adType)
    {
        // Any AdType other than Video1, FullScreen included, selects the rewarded placement.
        string addPlacement = adType == AdType.Video1 ? UnityVideoAd1 : UnityVideoAd2;



        // If the SDK is not initialised or the placement is not ready, nothing is shown and no
        // AdViewed event is raised.
        if (Advertisement.isInitialized == true && Advertisement.IsReady(addPlacement))
        {
            // The type is stored now because HandleShowResult sets only the status before it
            // raises AdViewed.
            adViewedEventArgs.CurrentAddType = adType;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(addPlacement, options);
        }
    }

    /// <summary>
    /// Each of the three results sets the status on the shared argument object and raises AdViewed;
    /// any other result raises nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                adViewedEventArgs.CurrentViewedStatus = ViewedStatus.Finished;
                OnAdViewed(adViewedEventArgs);
                break;

            case ShowResult.Failed:
                adViewedEventArgs.CurrentViewedStatus = ViewedStatus.Failed;
                OnAdViewed(adViewedEventArgs);
                break;

            case ShowResult.Skipped:
                adViewedEventArgs.CurrentViewedStatus = ViewedStatus.Skipped;
                OnAdViewed(adViewedEventArgs);
                break;
        }
    }

    /// <summary>
    /// Uses the same placement choice and readiness test as ShowVideoAdds, so true means a show
    /// call made now would pass its check.
    /// </summary>
    public bool IsUnityVideoAddLoaded(AdType adType)
    {
        bool show = false;



        string addPlacement = adType == AdType.Video1 ? UnityVideoAd1 : UnityVideoAd2;

        if (Advertisement.isInitialized == true && Advertisement.IsReady(addPlacement))
        {
            show = true;
        }

        return show;
    }

    #endregion
}
