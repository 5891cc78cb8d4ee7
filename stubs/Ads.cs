// Stand-in for the ad library's request and size types: ads are not rebuilt, and nothing calls
// their members.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
