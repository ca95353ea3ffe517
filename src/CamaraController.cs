/*
 * Fits the main camera's view to FixedScreenWidth/100 units wide: at 1080 by 1920, 720/1080 × 1920
 * / 2 / 100 = 6.4.
 */
using UnityEngine;

public class CamaraController : MonoBehaviour
{
    public float FixedScreenWidth = 720;


    void Awake()
    {
        var deviceWidth = Screen.width;
        var scale = FixedScreenWidth / deviceWidth;
        var adjustedHeight = Screen.height * scale;
        var orthographicSize = adjustedHeight / 2.0f / 100.0f;
        Camera.main.orthographicSize = orthographicSize;
    }
}
