namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the banner ad positions.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Located at the top-center of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Located at the bottom-center of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Located at the top-left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Located at the top-right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Located at the bottom-left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Located at the bottom-right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Located in the center of the screen.
        /// </summary>
        Center
    }
}
