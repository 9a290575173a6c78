namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the type of native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, and the explicit zero makes it the enum's default value.
        /// </summary>
        CustomTemplate = 0,
    }
}
