/*
 * Plays named clips through a pool of AudioSource objects kept under one persistent controller.
 * Each play first returns finished sources to the free list, finds the clip's entry, then takes a
 * free source, sets looping and mute, and moves it to the playing list. Stopping resets a source
 * so RefreshPool can free it, and the mute choice lives in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioPlayerController : MonoBehaviour
{
    public static AudioPlayerController Instance = null;

    private const string IsSoundMuteValue = "IsMusicMute";
    [HideInInspector] public List<AudioClipInfo> AudioClipInfoList = new List<AudioClipInfo>();
    [HideInInspector] public List<ExtAudioSource> PlayingAudioSourceList = new List<ExtAudioSource>();
    private List<ExtAudioSource> FreeAudioSourceList = new List<ExtAudioSource>();


    /// <summary>
    /// Keeps the first instance in Instance so other code can reach it; any later copy destroys its
    /// own object.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        } 
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Resets each source that has stopped and moves it to the free list; i-- offsets the shift
    /// from Remove, so with [A playing, B stopped, C] removing B puts C at index 1, which is
    /// checked next.
    /// </summary>
    private void RefreshPool()
    {
        for (int i = 0; i < PlayingAudioSourceList.Count; i++)
        {
            var ExtAudioSource = PlayingAudioSourceList[i];
            if (ExtAudioSource.AudioSource.isPlaying)
                continue;
            else
                ExtAudioSource.RefreshExtAudioSource();
            FreeAudioSourceList.Add(ExtAudioSource);
            PlayingAudioSourceList.Remove(ExtAudioSource);
            i--;
        }
    }

    /// <summary>
    /// Does not take the source off the free list; PlayAudioClip removes it once it is on the
    /// playing list.
    /// </summary>
    private ExtAudioSource GetFreeAudioSource()
    {
        if (FreeAudioSourceList.Count == 0)
        {
            ExtAudioSource ExtAudioSource = new ExtAudioSource();
            ExtAudioSource.SetParent(transform);
            ExtAudioSource.RefreshExtAudioSource();
            FreeAudioSourceList.Add(ExtAudioSource);
            return ExtAudioSource;
        }
        else
        {
            return FreeAudioSourceList[0];
        }
    }

    /// <summary>
    /// Logs and returns null when the name is missing or its entry has no clip, so callers must
    /// check.
    /// </summary>
    private AudioClipInfo GetAudioClipInfo(AudioClipName audioClipName)
    {
        AudioClipInfo audioClipInfo = null;
        var clip = AudioClipInfoList.Find(item => item.AudioClipName == audioClipName);
        if (clip == null)
        { Debug.Log("AudioController:-  " + audioClipName.ToString() + "   Not In  Audio List File"); return audioClipInfo; }
        else if (clip.AudioClip == null)
        { Debug.Log("AudioController:- No Clip Assigned To The Prefab"); return audioClipInfo; }
        else
            return clip;
    }

    public void PlayAudioClip(AudioClipName audioClipName, float delay = 0f)
    {
        RefreshPool();
        AudioClipInfo audioClipInfo = GetAudioClipInfo(audioClipName);
        if (audioClipInfo != null)
        {
            ExtAudioSource ExtAudioSource = GetFreeAudioSource();
            ExtAudioSource.AudioClipInfo = audioClipInfo;
            AudioSource audioSource = ExtAudioSource.AudioSource;
            audioSource.gameObject.SetActive(true);
            audioSource.clip = audioClipInfo.AudioClip;
            // A Loop source keeps playing, so RefreshPool never frees it until it is
            // stopped.
            audioSource.loop = audioClipInfo.AudioClipType == AudioClipType.Loop ? true : false;
            // Reads the stored setting so sounds started after MuteAudio also play muted.
            audioSource.mute = IsSoundMute() == BoolValue.True ? true : false;
            PlayingAudioSourceList.Add(ExtAudioSource);
            FreeAudioSourceList.Remove(ExtAudioSource);
            audioSource.PlayDelayed(delay);
        }
    }

    public void StopAudioClip(AudioClipName audioClipName)
    {
        AudioClipInfo audioClipInfo = GetAudioClipInfo(audioClipName);
        if (audioClipInfo != null)
        {
            // Only the first playing source with this name is stopped.
            var playingSource = PlayingAudioSourceList.Find(item => item.AudioClipInfo.AudioClipName == audioClipName);
            if (playingSource == null)
            {
                Debug.Log("AudioController:-  " + audioClipName.ToString() + "    Not In Playing List");
                return;
            }
            // Stopping now lets the RefreshPool call below move this source to the free list.
            playingSource.RefreshExtAudioSource();
            RefreshPool();
            Debug.Log("AudioController:-  " + audioClipName.ToString() + "  Stoped");
        }
    }

    public void StopAllAudioClip()
    {
        // Sources are only reset in the loop, because removing from a list during foreach throws;
        // RefreshPool moves them afterwards.
        foreach (ExtAudioSource item in PlayingAudioSourceList)
        {
            item.RefreshExtAudioSource();
        }
        RefreshPool();
    }

    public void MuteAudio()
    {
        // Only playing sources are muted here; reused sources pick up the stored setting in
        // PlayAudioClip.
        PlayerPrefs.SetInt(IsSoundMuteValue, (int)BoolValue.True);
        foreach (ExtAudioSource item in PlayingAudioSourceList)
        {
            item.AudioSource.mute = true;
        }
        Debug.Log("AudioController:-  Muted");
    }

    public void UnMuteAudio()
    {
        PlayerPrefs.SetInt(IsSoundMuteValue, (int)BoolValue.False);
        foreach (ExtAudioSource item in PlayingAudioSourceList)
        {
            item.AudioSource.mute = false;
        }
        Debug.Log("AudioController:-  Un Muted");
    }

    public BoolValue IsSoundMute()
    {
        // Defaults to False when nothing is stored, so sound starts unmuted.
        return (BoolValue)PlayerPrefs.GetInt(IsSoundMuteValue, (int)BoolValue.False);
    }
}


[System.Serializable]
public class ExtAudioSource
{
    private static int index = 0;
    public AudioSource AudioSource;
    public AudioClipInfo AudioClipInfo;

    public ExtAudioSource()
    {
        index++;
        AudioSource = new GameObject().AddComponent(typeof(AudioSource)) as AudioSource;
        AudioSource.name = "AudioSource_" + index;
        RefreshExtAudioSource();
    }

    public void SetParent(Transform parent)
    {
        AudioSource.gameObject.transform.parent = parent;
    }

    /// <summary>
    /// Leaves the source stopped, clipless, unlooped, unmuted and inactive, the state the free list
    /// expects.
    /// </summary>
    public void RefreshExtAudioSource()
    {
        AudioSource.Stop();
        AudioSource.clip = null;
        AudioSource.loop = false;
        AudioSource.mute = false;
        AudioSource.gameObject.SetActive(false);
    }

}
