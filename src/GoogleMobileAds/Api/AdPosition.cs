namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Ad will appear on top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Ad will appear on the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Ad will appear on the top left side of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Ad will appear on the top right side of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Ad will appear on the bottom left side of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Ad will appear on the bottom right side of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Ad will appear in the center of the screen.
        /// </summary>
        Center,
    }
}
