/*
 * Show runs the base screen's Show and then refreshes tile colours; Refresh only recolours tiles,
 * without the base Refresh.
 */
using UnityEngine;

public class AutoPlayScreenController : UIScreenController
{
    public TileColorRefresher TileColorRefresher;

    public override void Show()
    {
        base.Show();
        TileColorRefresher.Refresh();
    }

    public override void Refresh()
    {
        TileColorRefresher.Refresh();
    }
}
