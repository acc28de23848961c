using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is an internal interface that represents the Interstitial.
    //
    // It is intended to be implemented by the concrete platform specific
    // implementations of the Google Mobile Ads plugin. All interface methods
    // are intended for internal use only, so the API is subject to change
    // without notice.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Lets a caller check for a loaded ad before calling ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
