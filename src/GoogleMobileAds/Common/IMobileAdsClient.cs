namespace GoogleMobileAds.Common
{
    // This allows publishers to initialize the Google Mobile Ads Plugin.
    public interface IMobileAdsClient
    {
        // Initialize the Google Mobile Ads Plugin.
        void Initialize(string appId);

        // Set the ad sound volume.
        void SetApplicationVolume(float volume);

        // Sets the iOS application's behavior when it's sent to the background.
        void SetiOSAppPauseOnBackground(bool pause);

        // Mutes all application audio sources.
        void SetApplicationMuted(bool muted);
    }
}
