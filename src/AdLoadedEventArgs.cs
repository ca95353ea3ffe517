/*
 * Event data type with no fields beyond those of EventArgs.
 */
using System;

public class AdLoadedEventArgs : EventArgs
{
}
