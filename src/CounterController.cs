/*
 * Draws a move-budget bar that, in counter mode, shrinks toward the width of the moves still left.
 * InitaliseCounter resets the play count, restores the full width and works out the width per
 * move. StartCounter shows the bar only in counter mode. Update then eases the bar down each frame
 * while the level is in game.
 */
using UnityEngine;
using UnityEngine.UI;

public class CounterController : MonoBehaviour
{
	public RectTransform Counter;

	public TileColorRefresher TileColorRefresher;

	private float CounterWidth = 720f;

	private float CounterHeight = 100f;

	private Vector2 CurrentCounterValue = Vector2.zero;

	private float SingleCountValue;

	private float DecrementValue;

	public void StartCounter()
	{
		if (CurrentLevel.GamePlayMode == GamePlayMode.Counter)
		{
			this.Counter.gameObject.SetActive(true);
		}
		else
		{
			this.Counter.gameObject.SetActive(false);
		}
	}

	public void InitaliseCounter()
	{
		CurrentLevel.PlayCount = 0;
		this.Counter.sizeDelta = new Vector2(this.CounterWidth, this.CounterHeight);
		// For a target of 12 moves, each move is worth 60 units, so the bar steps down 6 units per
		// frame until it reaches the width of the moves left.
		this.SingleCountValue = this.CounterWidth / CurrentLevel.TargetCount;
		this.DecrementValue = this.SingleCountValue / 10f;
		this.Counter.gameObject.SetActive(false);
		this.TileColorRefresher.Refresh();
	}

	private void Update()
	{
		if (CurrentLevel.GameStatus == GameStatus.InGame && CurrentLevel.GamePlayMode == GamePlayMode.Counter)
		{
			float movesLeftWidth = (CurrentLevel.TargetCount - CurrentLevel.PlayCount) * this.SingleCountValue;
			if (this.Counter.sizeDelta.x > movesLeftWidth)
			{
				this.CurrentCounterValue = this.Counter.sizeDelta;
				this.CurrentCounterValue.x -= this.DecrementValue;
				this.Counter.sizeDelta = this.CurrentCounterValue;
			}
		}
	}
}
