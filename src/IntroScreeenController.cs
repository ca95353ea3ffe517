/*
 * Shows the intro screen and then refreshes its tile colours through the assigned refresher.
 */
using UnityEngine;

public class IntroScreeenController : UIScreenController {

    public TileColorRefresher TileColorRefresher;

    public override void Show()
    {
        base.Show();
        TileColorRefresher.Refresh();
        Debug.Log("Intro Screen Refresh Override");
    }
}
