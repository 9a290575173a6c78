namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Used to specify gender for targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Gender is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Gender is female.
        /// </summary>
        Female = 2
    }
}
