/*
 * Passes a game status value to handlers of a level-complete event.
 */
using System;

public class LevelCompleteEventArgs : EventArgs
{
	public GameStatus CurrentGameStatus;

	public LevelCompleteEventArgs(GameStatus currentGameStatus)
	{
		this.CurrentGameStatus = currentGameStatus;
	}
}
