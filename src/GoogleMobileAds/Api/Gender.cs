namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender specifies the user's gender.
    /// </summary>
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
