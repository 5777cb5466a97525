namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents gender for an <see cref="AdRequest"/> targeting purposes.
    /// </summary>
	public enum Gender
	{
        /// <summary>
        /// Unknown gender.
        /// </summary>
		Unknown = 0,

        /// <summary>
        /// Male gender.
        /// </summary>
		Male = 1,

        /// <summary>
        /// Female gender.
        /// </summary>
		Female = 2
	}
}
