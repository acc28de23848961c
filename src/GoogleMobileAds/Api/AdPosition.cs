namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum representing the area of the screen where the AdView should be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// AdView will be placed at top center.
        /// </summary>
        Top,

        /// <summary>
        /// AdView will be placed at bottom center.
        /// </summary>
        Bottom
    }
}
