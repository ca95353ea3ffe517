/*
 * Event data pairing an AdType value with a ViewedStatus value.
 */
using System;

public class AdViewedEventArgs : EventArgs
{
	public AdType CurrentAddType;

	public ViewedStatus CurrentViewedStatus;
}
