/*
 * Drives a skip or hint button for the current level, choosing what a press costs and showing that
 * on an AdReflectCounter. Refresh and the click handlers walk the same priority order: paid
 * version, level already open or starred, stored count, then a loaded interstitial, Video1 or
 * Video2 ad. A press raises LevelSkipEvent or LevelHintEvent when it is free or paid from the
 * count, and ShowRewardedAdEvent with the ad type when an ad must be watched. The button refreshes
 * again whenever AdControler reports a loaded ad.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Tells ShowRewardedAdEvent subscribers which ad to show and whether it pays for a skip or a hint.
/// </summary>
public class RewardedAdEventArgs : EventArgs
{
    public AdType CurrentAdTyp;
    public AdReflectType CurrentRewardedBtn;

    public RewardedAdEventArgs(AdType currentAdTyp, AdReflectType currentRewardedBtn)
    {
        CurrentAdTyp = currentAdTyp;
        CurrentRewardedBtn = currentRewardedBtn;
    }
}

public class AdReflectBtn : MonoBehaviour
{
    public AdReflectType AdReflectType;
    public AdReflectCounter AdReflectCounter;

    public Animator Effect;

    private UnityEngine.UI.Button CurrentBtn;

    #region EVENT
    public event EventHandler<EventArgs> LevelSkipEvent;

    /// <summary>
    /// Raises the event only when it has subscribers; with none, nothing happens.
    /// </summary>
    protected void OnLevelSkipEvent(EventArgs args)
    {
        if (LevelSkipEvent != null)
        {
            LevelSkipEvent(this, args);
        }
    }

    public event EventHandler<EventArgs> LevelHintEvent;

    protected void OnLevelHintEvent(EventArgs args)
    {
        if (LevelHintEvent != null)
        {
            LevelHintEvent(this, args);
        }
    }

    public event EventHandler<RewardedAdEventArgs> ShowRewardedAdEvent;

    protected void OnShowRewardedAdEvent(RewardedAdEventArgs args)
    {
        if (ShowRewardedAdEvent != null)
        {
            ShowRewardedAdEvent(this, args);
        }
    }
    #endregion

    /// <summary>
    /// The button is taken from this object, and the handler joins AdControler's static AdLoaded
    /// event so that a newly loaded ad can enable the button.
    /// </summary>
    void Awake()
    {
        CurrentBtn = GetComponent<UnityEngine.UI.Button>();
        AdControler.AdLoaded += AdControlerAdLoaded;
    }

    /// <summary>
    /// Removes the handler from the static event so a destroyed button is not called when later ads
    /// load.
    /// </summary>
    void OnDestroy()
    {
        AdControler.AdLoaded -= AdControlerAdLoaded;
    }
    /// <summary>
    /// Call after CurrentLevel.LevelIndex, the counts or the game version change, since the button
    /// reads them only here and on AdLoaded.
    /// </summary>
    public void Refresh()
    {
        switch (AdReflectType)
        {
            case AdReflectType.Skip:
                RefreshSkipBtn();
                break;
            case AdReflectType.Hint:
                RefreshHintBtn();
                break;
        }
    }

    /// <summary>
    /// Refreshes exactly as Refresh does and ignores the event arguments.
    /// </summary>
    protected void AdControlerAdLoaded(object sender, AdLoadedEventArgs args)
    {
        switch (AdReflectType)
        {
            case AdReflectType.Skip:
                RefreshSkipBtn();
                break;
            case AdReflectType.Hint:
                RefreshHintBtn();
                break;
        }
    }

    public void PlayEffect()
    {
        Effect.SetTrigger("Show");
    }

    #region SKIP BTN
    /// <summary>
    /// Skip is free once the next level (LevelIndex + 1) is no longer Locked; otherwise it spends a
    /// stored skip, then falls back to any loaded ad, and is disabled with the counter hidden when
    /// no ad is ready.
    /// </summary>
    private void RefreshSkipBtn()
    {
        var skipCount = PlayerPrefData.GetSkipCount();
        var levelStatus = PlayerPrefData.GetLevelStatus(CurrentLevel.LevelIndex + 1);

        // In the paid version the button is always usable and the counter is hidden.
        if (PlayerPrefData.GetGameVersion() == GameVersion.Pro)
        {
            CurrentBtn.interactable = true;
            AdReflectCounter.HideCounter();
        }
        else
        {
            if (levelStatus != LevelStatus.Locked)
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowTickIcon();
            }
            else if (skipCount > 0)
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowCounter(skipCount);
            }
            else if (AdControler.Instance.IsInterstitialAddsLoaded())
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowAdIcon();
            }
            else if (AdControler.Instance.IsUnityVideoAddLoaded(AdType.Video1))
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowAdIcon();
            }
            else if (AdControler.Instance.IsUnityVideoAddLoaded(AdType.Video2))
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowAdIcon();
            }
            else
            {
                CurrentBtn.interactable = false;
                AdReflectCounter.DeActive();
            }
        }
    }

    /// <summary>
    /// Follows RefreshSkipBtn's branch order exactly, so the badge shown predicts what a press
    /// does; when no branch matches, the press does nothing, not even the sound.
    /// </summary>
    public void SkipBtnClicked()
    {
        var skipCount = PlayerPrefData.GetSkipCount();
        var levelStatus = PlayerPrefData.GetLevelStatus(CurrentLevel.LevelIndex + 1);
        if (PlayerPrefData.GetGameVersion() == GameVersion.Pro)
        {
            PlayBtnClickSound();
            OnLevelSkipEvent(EventArgs.Empty);
        }
        else
        {
            if (levelStatus != LevelStatus.Locked)
            {
                PlayBtnClickSound();
                OnLevelSkipEvent(EventArgs.Empty);
            }
            else if (skipCount > 0)
            {
                PlayBtnClickSound();
                // The count drops only on this branch; free skips and the ad branches leave it
                // unchanged here.
                PlayerPrefData.DecrementSkipCount();
                OnLevelSkipEvent(EventArgs.Empty);
            }
            else if (AdControler.Instance.IsInterstitialAddsLoaded())
            {
                PlayBtnClickSound();
                // An interstitial is tried before either video ad, and its args carry
                // AdType.FullScreen.
                OnShowRewardedAdEvent(new RewardedAdEventArgs(AdType.FullScreen, AdReflectType.Skip));
            }
            else if (AdControler.Instance.IsUnityVideoAddLoaded(AdType.Video1))
            {
                PlayBtnClickSound();
                OnShowRewardedAdEvent(new RewardedAdEventArgs(AdType.Video1, AdReflectType.Skip));
            }
            else if (AdControler.Instance.IsUnityVideoAddLoaded(AdType.Video2))
            {
                PlayBtnClickSound();
                OnShowRewardedAdEvent(new RewardedAdEventArgs(AdType.Video2, AdReflectType.Skip));
            }
        }
    }

    #endregion

    #region HINT BTN
    /// <summary>
    /// Hint checks the current level rather than the next: any of the four star statuses makes it
    /// free, shown with a tick.
    /// </summary>
    private void RefreshHintBtn()
    {
        var hintCount = PlayerPrefData.GetHintCount();
        var levelStatus = PlayerPrefData.GetLevelStatus(CurrentLevel.LevelIndex);
        if (PlayerPrefData.GetGameVersion() == GameVersion.Pro)
        {
            CurrentBtn.interactable = true;
            AdReflectCounter.HideCounter();
        }
        else
        {

            if (levelStatus == LevelStatus.Star0 || levelStatus == LevelStatus.Star1 || levelStatus == LevelStatus.Star2 || levelStatus == LevelStatus.Star3)
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowTickIcon();
            }
            else if (hintCount > 0)
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowCounter(hintCount);
            }
            else if (AdControler.Instance.IsInterstitialAddsLoaded())
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowAdIcon();
            }
            else if (AdControler.Instance.IsUnityVideoAddLoaded(AdType.Video1))
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowAdIcon();
            }
            else if (AdControler.Instance.IsUnityVideoAddLoaded(AdType.Video2))
            {
                CurrentBtn.interactable = true;
                AdReflectCounter.ShowAdIcon();
            }
            else
            {
                CurrentBtn.interactable = false;
                AdReflectCounter.DeActive();
            }
        }
    }

    /// <summary>
    /// Mirrors RefreshHintBtn's order: with a star status the hint is free, with stock it spends
    /// one hint, and otherwise it asks for the first loaded ad.
    /// </summary>
    public void HintBtnClicked()
    {
        var hintCount = PlayerPrefData.GetHintCount();
        var levelStatus = PlayerPrefData.GetLevelStatus(CurrentLevel.LevelIndex);
        if (PlayerPrefData.GetGameVersion() == GameVersion.Pro)
        {
            PlayBtnClickSound();
            OnLevelHintEvent(EventArgs.Empty);
        }
        else
        {
            if (levelStatus == LevelStatus.Star0 || levelStatus == LevelStatus.Star1 || levelStatus == LevelStatus.Star2 || levelStatus == LevelStatus.Star3)
            {
                PlayBtnClickSound();
                OnLevelHintEvent(EventArgs.Empty);
            }
            else if (hintCount > 0)
            {
                PlayBtnClickSound();
                PlayerPrefData.DecrementHintCount();
                OnLevelHintEvent(EventArgs.Empty);
            }
            else if (AdControler.Instance.IsInterstitialAddsLoaded())
            {
                PlayBtnClickSound();
                OnShowRewardedAdEvent(new RewardedAdEventArgs(AdType.FullScreen, AdReflectType.Hint));
            }
            else if (AdControler.Instance.IsUnityVideoAddLoaded(AdType.Video1))
            {
                PlayBtnClickSound();
                OnShowRewardedAdEvent(new RewardedAdEventArgs(AdType.Video1, AdReflectType.Hint));
            }
            else if (AdControler.Instance.IsUnityVideoAddLoaded(AdType.Video2))
            {
                PlayBtnClickSound();
                OnShowRewardedAdEvent(new RewardedAdEventArgs(AdType.Video2, AdReflectType.Hint));
            }

        }
    }
    #endregion

    /// <summary>
    /// Plays the click only when an audio controller instance exists, so the buttons still work
    /// without one.
    /// </summary>
    private void PlayBtnClickSound()
    {
        if (AudioPlayerController.Instance != null)
        {
            AudioPlayerController.Instance.PlayAudioClip(AudioClipName.ButtonClick, 0f);
        }
    }
}
