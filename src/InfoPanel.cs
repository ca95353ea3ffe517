/*
 * Runs an info panel whose pages a ScrollSnap steps through. Each Show hides the OK button until
 * EnablePlayBtn is called, and a play click plays a click sound before raising PlayBtnClickedEvent
 * to subscribers.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
using System;
public class InfoPanel : MonoBehaviour
{
    public ScrollSnap ScrollViewSnap;
    public GameObject OkButton;
    public event EventHandler<EventArgs> PlayBtnClickedEvent;
    protected void OnPlayBtnClickedEvent(EventArgs args)
    {
        // With no subscribers the event is null, so raising is skipped.
        if (PlayBtnClickedEvent != null)
        {
            PlayBtnClickedEvent(this, args);
        }
    }
    public void Show()
    {
        gameObject.SetActive(true);
        // Every Show hides the button again, so EnablePlayBtn must follow each Show.
        OkButton.SetActive(false);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void EnablePlayBtn()
    {
        OkButton.SetActive(true);
    }
    public void PreviousBtnClicked()
    {
        ScrollViewSnap.PreviousScreen();
    }
    public void NextButtonClicked()
    {
        ScrollViewSnap.NextScreen();
    }
    public void PlayBtnClicked()
    {
        // Without an audio controller only the sound is skipped; the event still fires.
        if (AudioPlayerController.Instance != null)
        {
            AudioPlayerController.Instance.PlayAudioClip(AudioClipName.ButtonClick, 0f);
        }
        OnPlayBtnClickedEvent(EventArgs.Empty);
    }

}
