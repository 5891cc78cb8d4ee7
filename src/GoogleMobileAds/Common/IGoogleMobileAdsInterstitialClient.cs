/*
 * Internal contract for a platform interstitial client: create, load a request, check readiness,
 * show and destroy.
 */
namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
