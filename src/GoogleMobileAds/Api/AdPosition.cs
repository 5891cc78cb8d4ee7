using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The on screen banner postion.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner placed at screen top or bottom.
        /// </summary>
        Top,
        Bottom
    }
}
