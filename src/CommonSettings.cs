/*
 * Stores per-app settings in an asset: iOS data for the free and pro builds, shared company and
 * game names, a rating index and the Android bundle id. IOSData is serializable so that it can
 * nest inside the asset.
 */
using UnityEngine;

[System.Serializable]
public class IOSData
{
    public string AppleID = string.Empty;
    public string BunddleId = string.Empty;
    public string LeaderBoardID = string.Empty;
}

public class CommonSettings : ScriptableObject
{
    #region Public Region

    [Header("iOS")]
    public IOSData IOSFreeGameData;
    public IOSData IOSProGameData;

    [Header("Common")]
    public string CompanyName = string.Empty;
    public string GameName = string.Empty;

    /// <summary>
    /// Range only limits editing in the inspector, so values assigned from code are not clamped to
    /// 1 through 10.
    /// </summary>
    [Header("Rating"), Range(1, 10)]
    public int PopUpSuccessIndex = 2;


    [Header("Android")]
    public string AndroidBunddleId = string.Empty;

    #endregion Public Region
}
