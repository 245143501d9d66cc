namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enumeration of genders that can be set on an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is the zero value, so an unset Gender reads as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
