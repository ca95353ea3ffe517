/*
 * A screen controller whose Show runs the base behaviour, then logs.
 */
using UnityEngine;

public class GameProScreenController : UIScreenController
{
	public override void Show()
	{
		base.Show ();
		Debug.Log ("Pause Screen Refresh Overide");
	}
}
