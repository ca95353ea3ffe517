/*
 * Stand-in for Unity Ads (UnityEngine.Advertisements). Nothing goes over a network: once
 * initialised, a placement is ready while the device is online, and a show lasts one second of
 * game time and then reports Finished.
 */
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && !isShowing && Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            isShowing = true;
            Debug.Log("Unity Ads: showing " + placementId);
            Player.Schedule(1f, () =>
            {
                isShowing = false;
                showOptions?.resultCallback?.Invoke(ShowResult.Finished);
            });
        }
    }
}
