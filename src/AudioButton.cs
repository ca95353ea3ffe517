/*
 * Shows a sound on or off icon and, when clicked, toggles the mute state of
 * AudioPlayerController.Instance, then redraws the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioButton : MonoBehaviour
{
    #region Fields

    public Image CurrentIcon;
    public Sprite ActiveRef;
    public Sprite DeActiveRef;

    #endregion

    #region Main

    /// <summary>
    /// Refreshes on every enable so the icon matches a mute state changed elsewhere.
    /// </summary>
    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        // Does nothing until a controller instance exists.
        if (AudioPlayerController.Instance == null)
            return;

        // Muted shows DeActiveRef, otherwise ActiveRef.
        if (AudioPlayerController.Instance.IsSoundMute() == BoolValue.True)
        {
            CurrentIcon.sprite = DeActiveRef;
        }
        else
        {
            CurrentIcon.sprite = ActiveRef;
        }
    }

    public void DualSpriteButtonOnclick()
    {
        if (AudioPlayerController.Instance == null)
            return;

        AudioPlayerController.Instance.PlayAudioClip(AudioClipName.ButtonClick);

        if (AudioPlayerController.Instance.IsSoundMute() == BoolValue.True)
        {
            AudioPlayerController.Instance.UnMuteAudio();
        }
        else
        {
            AudioPlayerController.Instance.MuteAudio();
        }

        Refresh();
    }

    #endregion
}
