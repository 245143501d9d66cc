#region


#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enumeration of ad positions used when creating a BannerView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Member order fixes the underlying integer values, so reordering changes them.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}
