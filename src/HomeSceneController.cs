/*
 * Plays the click sound, then loads the level selection scene by its SceneIndex build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeSceneController : MonoBehaviour {
	public void PlayBtnClicked()
	{
		// Play some audio here
		if (AudioPlayerController.Instance != null) 
		{
			AudioPlayerController.Instance.PlayAudioClip (AudioClipName.ButtonClick, 0f);
		}

		SceneManager.LoadScene ((int)SceneIndex.LevelSelectionScene);
	}
}
