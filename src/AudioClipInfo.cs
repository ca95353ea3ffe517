/*
 * A serializable record pairing a clip with its name and type, which defaults to no name, one-time
 * playback and no clip.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipInfo
{
    #region Fields

    public AudioClipName AudioClipName;
    public AudioClipType AudioClipType;
    public AudioClip AudioClip;

    #endregion

    #region Main

    public AudioClipInfo()
    {
        AudioClipName = AudioClipName.None;
        AudioClipType = AudioClipType.OneTime;
        AudioClip = null;
    }

    #endregion
}
