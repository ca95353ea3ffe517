/*
 * Keeps the Facebook settings in an editable asset: company and game names, app and page ids, and
 * image URL and description text.
 */
using UnityEngine;


public class FBSettings : ScriptableObject
{
    #region Public Region
    [Header("Common")]
    public string CompanyName = string.Empty;
    public string GameName = string.Empty;
    [Header("FaceBook")]
    public string FacebookAppID = string.Empty;
    public string FacebookPageID = string.Empty;
    public string FacebookImageURL = string.Empty;
    public string FacebookDiscription = string.Empty;
    #endregion
}
