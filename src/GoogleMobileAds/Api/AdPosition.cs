namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the location of a banner on a screen in Unity. This value
    /// is used when calling CreateBannerView() on BannerView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Indicates that the Banner view should be displayed at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Indicates that the Banner view should be displayed at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Indicates that the Banner view should be displayed at the top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Indicates that the Banner view should be displayed at the top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Indicates that the Banner view should be displayed at the bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Indicates that the Banner view should be displayed at the bottom right of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Indicates that the Banner view should be displayed at the center of the screen.
        /// </summary>
        Center = 6,
    }
}
