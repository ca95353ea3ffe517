/*
 * Holds skip and hint amounts in an asset: a default value plus one for a screen and one for each
 * of two video sources.
 */
using UnityEngine;

public class LevelDataSettings : ScriptableObject
{
    #region Public Region
    /// <summary>
    /// No field has an initializer, so a new asset holds 0 in each until it is edited, even though
    /// Range limits inspector input to 1 through 10.
    /// </summary>
    [Header("SkipValue"), Range(1, 10)]
    public int DefaultSkipValue;

    [Range(1, 10)]
    public int SkipValueScreen;

    [Range(1, 10)]
    public int SkipValueVideo1;

    [Range(1, 10)]
    public int SkipValueVideo2;

    [Header("SkipCountForHint"), Range(1, 10)]
    public int DefaultHintValue;

    [Range(1, 10)]
    public int HintValueScreen;

    [Range(1, 10)]
    public int HintValueVideo1;

    [Range(1, 10)]
    public int HintValueVideo2;
    #endregion
}
