/*
 * Waits Delay seconds, starts the background music, then loads the home scene by its SceneIndex
 * build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashSceneController : MonoBehaviour {

	[Range(0f,5f)]
	public float Delay = 0f;

	private IEnumerator Start()
	{
		// Delay defaults to 0 and the Inspector limits it to 0–5 seconds.
		yield return new WaitForSeconds (Delay);
		AudioPlayerController.Instance.PlayAudioClip (AudioClipName.BGMusic, 0.2f);
		yield return new WaitForSeconds (0.1f);
		SceneManager.LoadScene ((int)SceneIndex.HomeScene);
	}
}
