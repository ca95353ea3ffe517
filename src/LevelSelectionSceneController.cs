/*
 * Numbers and draws the level buttons in list order like LevelSelectionController. A click stores
 * the chosen index in CurrentLevel, then loads the tutorial scene until the tutorial has been
 * opened once and the game scene after that, each after a 0.1 second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionSceneController : MonoBehaviour {

	public List<IndivitualLevel> IndivitualLevelList;
	private void Start()
	{
		int levelIndex = 0;
		foreach (IndivitualLevel item in IndivitualLevelList) 
		{
			item.LevelIndex = levelIndex++;
			item.Initalise ();
		}
		IndivitualLevel.LevelBtnClickedEvent +=	LevelBtnClickedEventListener;
	}
	private void OnDestroy()
	{
		IndivitualLevel.LevelBtnClickedEvent -=	LevelBtnClickedEventListener;
	}



	private void LevelBtnClickedEventListener(int levelIndex)
	{
		CurrentLevel.LevelIndex = levelIndex;
		// The tutorial scene sets this static flag, so it holds only in memory and starts false on
		// each launch.
		if (TutorialSceneControlroller.UserByPassTutorial)
		{
			StartCoroutine (LoadGameScene ());

		}
		else
		{
			StartCoroutine (LoadTutorialScene ());
		}
	}
	private IEnumerator LoadTutorialScene()
	{
		yield return new WaitForSeconds (0.1f);
		SceneManager.LoadScene ((int)SceneIndex.TutorialScene);
	}

	private IEnumerator LoadGameScene()
	{
		yield return new WaitForSeconds (0.1f);
		SceneManager.LoadScene ((int)SceneIndex.GameScene);
	}
}
