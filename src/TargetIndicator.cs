/*
 * Shows the level's target tile with a "Show" animation. The tile is hidden again only in the
 * timer or counter play modes.
 */
using UnityEngine;
using UnityEngine.UI;
public class TargetIndicator : MonoBehaviour
{
	public TileColorRefresher TileColorRefresher;

	public Animator TargetAnimator;

	public void StopIndication()
	{
		// In any other mode the target tile stays visible after StopIndication.
		if(CurrentLevel.GamePlayMode == GamePlayMode.Timmer || CurrentLevel.GamePlayMode == GamePlayMode.Counter)
			TileColorRefresher.gameObject.SetActive(false);
	}
	
	public void InitaliseIndicator()
	{
		TileColorRefresher.Refresh ();
		TileColorRefresher.gameObject.SetActive (true);
		TargetAnimator.SetTrigger ("Show");
	}
}
