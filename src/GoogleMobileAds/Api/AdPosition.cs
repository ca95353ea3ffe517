namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdPosition specifies where the adView will be shown.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Explicit values from 0 to 6 keep each position's integer fixed.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }
}
