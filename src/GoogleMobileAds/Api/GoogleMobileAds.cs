/*
 * Declares three plain enums in the ads API namespace; GameAdds passes Gender.Male to SetGender
 * when it builds a test request.
 */
namespace GoogleMobileAds.Api
{
    using UnityEngine;

    /// <summary>
    /// Declared names only; nothing uses them.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }

    public enum NativeAdType
    {
        CustomTemplate,
    }
}
