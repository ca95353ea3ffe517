/*
 * Numbers its level buttons by list order and draws them. When any button is clicked, it stores
 * that index in CurrentLevel.LevelIndex and then raises LevelSelectedEvent, so listeners can read
 * the chosen level.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectionController : MonoBehaviour {


	public List<IndivitualLevel> IndivitualLevelList;


	public event System.EventHandler<System.EventArgs> LevelSelectedEvent;
	protected void OnLevelSelectedEvent(System.EventArgs args)
	{
		if (LevelSelectedEvent != null) 
		{
			LevelSelectedEvent (this, args);
		}
	}

	private void Start()
	{
		int levelIndex = 0;
		foreach (IndivitualLevel item in IndivitualLevelList) 
		{
			// The first entry in the list becomes index 0, shown as level 1.
			item.LevelIndex = levelIndex++;
			item.Initalise ();
		}
		IndivitualLevel.LevelBtnClickedEvent +=	LevelBtnClickedEventListener;
	}
	public void Refresh()
	{
		foreach (IndivitualLevel item in IndivitualLevelList) 
		{
			item.Refresh ();
		}
	}
	private void OnDestroy()
	{
		IndivitualLevel.LevelBtnClickedEvent -=	LevelBtnClickedEventListener;
	}


	private void LevelBtnClickedEventListener(int levelIndex)
	{
		// Set before the event is raised, because the event carries no level data.
		CurrentLevel.LevelIndex = levelIndex;
		OnLevelSelectedEvent (System.EventArgs.Empty);
	}
}
