/*
 * Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api). Nothing goes over a network:
 * a load answers half a second of game time later, failing when the device was offline as it was
 * made or is offline as it answers; an interstitial shown is closed by its viewer one second later.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    /// <summary>What banners and interstitials share: loading and its two events.</summary>
    public abstract class AdBase
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected bool loaded;
        protected bool destroyed;

        public void LoadAd(AdRequest request)
        {
            bool offline = Application.internetReachability == NetworkReachability.NotReachable;
            Player.Schedule(0.5f, () =>
            {
                if (destroyed)
                {
                    return;
                }
                loaded = !offline && Application.internetReachability != NetworkReachability.NotReachable;
                if (!loaded)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
                }
                else
                {
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    public class BannerView : AdBase
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void Show()
        {
            Debug.Log("AdMob: banner shown");
        }

        public void Hide()
        {
            Debug.Log("AdMob: banner hidden");
        }
    }

    public class InterstitialAd : AdBase
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Debug.Log("AdMob: interstitial shown");
            Player.Schedule(1f, () =>
            {
                if (!destroyed)
                {
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                }
            });
        }
    }
}
