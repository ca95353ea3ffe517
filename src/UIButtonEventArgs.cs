/*
 * Event data that tells handlers which button was pressed.
 */
using System;
public class UIButtonEventArgs:EventArgs
{
	public ButtonType CurrentBtn;
	
	public UIButtonEventArgs(ButtonType buttonType)
	{
		CurrentBtn = buttonType;
	}
}
