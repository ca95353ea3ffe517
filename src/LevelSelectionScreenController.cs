/*
 * Shows the level selection screen through the base class and logs each call.
 */
using UnityEngine;

public class LevelSelectionScreenController : UIScreenController {

    public override void Show()
    {
        base.Show();
        Debug.Log("LevelSelectionScreenController Refresh Overide");
    }
}
