/*
 * Runs the countdown bar for timer levels. InitaliseTimmer resets the play time and sets the bar
 * to full width, and StartTimer shows the bar only in timer mode. Each frame, Update adds elapsed
 * time and shrinks the bar in proportion to the time left. When time runs out it raises
 * TimmerCompleteEvent and hides the bar.
 */
using System;
using UnityEngine;
public class TimmerController : MonoBehaviour
{
	public RectTransform Timmer;
	
	public TileColorRefresher TileColorRefresher;
	
	private float SingleTimeValue;
	
	private float TimmerWidth = 720;
	
	private float TimmerHeight = 100;
	
	private Vector2 CurrentTimerValue = Vector2.zero;
	
	public event EventHandler<EventArgs> TimmerCompleteEvent;
	 
    protected void OnTimmerCompleteEvent(EventArgs args)
    {
        if (TimmerCompleteEvent != null)
            TimmerCompleteEvent(this, args);
    }
	
	public void StartTimer()
	{
		if (CurrentLevel.GamePlayMode == GamePlayMode.Timmer) 
				Timmer.gameObject.SetActive (true);
		else
				Timmer.gameObject.SetActive (false);
	}
	
	public void StopTimmer()
	{
		Timmer.gameObject.SetActive (false);
	}
	
	public void InitaliseTimmer()
	{
		CurrentLevel.PlayTime = 0;
		Timmer.sizeDelta = new Vector2(TimmerWidth,TimmerHeight);
		// Bar pixels per second. Example: TargetTime 60 gives 12, so after 15 s the width is (60 -
		// 15) * 12 = 540.
		SingleTimeValue = TimmerWidth / CurrentLevel.TargetTime;
		Timmer.gameObject.SetActive (false);
		TileColorRefresher.Refresh ();
	}
	
	private void Update()
	{
		// Time only advances while the game is InGame, so time spent paused or on other screens is
		// not counted.
		if (CurrentLevel.GameStatus == GameStatus.InGame && CurrentLevel.GamePlayMode == GamePlayMode.Timmer) 
		{
			CurrentLevel.PlayTime += Time.deltaTime;
			if(CurrentLevel.PlayTime >= CurrentLevel.TargetTime)
			{
				OnTimmerCompleteEvent(new EventArgs());
				Timmer.gameObject.SetActive (false);
				// The return skips resizing on the completing frame.
				return;
			}
			
			// The current size is copied first so the bar's height is kept and only its width
			// changes.
			CurrentTimerValue = Timmer.sizeDelta;
			CurrentTimerValue.x = (CurrentLevel.TargetTime - CurrentLevel.PlayTime) * SingleTimeValue;
			Timmer.sizeDelta = CurrentTimerValue;
		}
	}
}
