/*
 * Sizes both HUD backgrounds to the level grid whenever the screen is shown, and refreshes the
 * skip and hint buttons.
 */
using UnityEngine;

public class HUDScreenController : UIScreenController
{
    public AdReflectBtn SkipBtn;
    public AdReflectBtn HintBtn;
    public RectTransform Background1;
    public RectTransform Background2;

    public override void Show()
    {
        base.Show();
        SkipBtn.Refresh();
        HintBtn.Refresh();
        Vector2 rectSize = Vector2.zero;
        // Example: 6 columns of NodeWidth 1 give 600 and a gap of 130, capped at 100, for a width
        // of 700; 8 rows give (800 + 125) / 2, truncated to 462.
        float gapOffset = 730f - (CurrentLevel.ColCount * CurrentLevel.NodeWidth * 100f);
        gapOffset = gapOffset > 100f ? 100f : gapOffset;

        rectSize.x = (int)((CurrentLevel.ColCount * CurrentLevel.NodeWidth * 100f) + gapOffset);
        rectSize.y = (int)(((CurrentLevel.RowCount * CurrentLevel.NodeWidth * 100f) + (gapOffset + 25f)) / 2f);

        Background1.sizeDelta = rectSize;
        Background2.sizeDelta = rectSize;
    }

    public override void Refresh()
    {
        SkipBtn.Refresh();
        HintBtn.Refresh();
    }
}
