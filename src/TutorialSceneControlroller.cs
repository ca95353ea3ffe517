/*
 * Marks the tutorial as seen, shows the info panel with its play button, and loads the game scene
 * when play is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialSceneControlroller : MonoBehaviour {
	public static bool UserByPassTutorial = false;

	public InfoPanel InfoPanel;
	// Use this for initialization
	private  void Start () {
		// Set on entry, so later level picks skip this scene even if play is never pressed.
		UserByPassTutorial = true;
		InfoPanel.Show ();
		InfoPanel.EnablePlayBtn ();
		InfoPanel.PlayBtnClickedEvent += PlayBtnClickedEventListener;
	}
	protected void PlayBtnClickedEventListener(object sender, System.EventArgs args)
	{
		SceneManager.LoadScene ((int)SceneIndex.GameScene);
	}

	private void OnDestroy()
	{
		InfoPanel.PlayBtnClickedEvent -= PlayBtnClickedEventListener;
	}
}
