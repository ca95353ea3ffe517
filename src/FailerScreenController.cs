/*
 * Fills the failure screen with the current game status as text and refreshes the level counter.
 * It plays the level-failed clip only when an audio player instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailerScreenController : UIScreenController
{
	public Text FailerText;

	public LevelCounter LevelCounter;

	public override void Show()
	{
		base.Show();
		this.FailerText.text = CurrentLevel.GameStatus.ToString();
		this.LevelCounter.Refresh();
		if (AudioPlayerController.Instance != null)
		{
			AudioPlayerController.Instance.PlayAudioClip(AudioClipName.LevelFailed, 0.2f);
		}
	}
}
