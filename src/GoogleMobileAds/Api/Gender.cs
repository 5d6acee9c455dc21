namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents gender values used for publisher provided demographic information.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// As the first member, with value 0, this is default(Gender).
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
