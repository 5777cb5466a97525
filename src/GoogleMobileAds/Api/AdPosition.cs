namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// There are only two positions. Their values follow declaration order: Top is 0 and Bottom
        /// is 1.
        /// </summary>
        Top,
        Bottom
    }
}
