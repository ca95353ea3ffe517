/*
 * Holds the ad identifiers for each platform in an editable asset: a Unity Ads id plus banner and
 * interstitial unit ids for iOS and Android, each empty until set.
 */
using UnityEngine;

public class AddSettings : ScriptableObject
{
    #region Public Region

    [Header("iOS")]
    public string IOSUnityAddID = string.Empty;
    public string IOSAddMobBannerID = string.Empty;
    public string IOSAddMobInterstitialID = string.Empty;

    [Header("Android")]
    public string AndroidUnityAddID = string.Empty;
    public string AndroidAddMobBannerID = string.Empty;
    public string AndroidAddMobInterstitialID = string.Empty;

    #endregion Public Region
}
