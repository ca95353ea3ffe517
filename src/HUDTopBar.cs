/*
 * Each frame, moves the top HUD bar down 100 units while a banner ad shows, and back otherwise.
 */
using UnityEngine;

public class HUDTopBar : MonoBehaviour
{
    public RectTransform HUDTop;

    void Update()
    {
        if (AdControler.IsBannerAdShowing)
        {
            HUDTop.anchoredPosition = new Vector2(0.0f, -100f);
        }
        else
        {
            HUDTop.anchoredPosition = new Vector2(0.0f, 0.0f);
        }
    }
}
