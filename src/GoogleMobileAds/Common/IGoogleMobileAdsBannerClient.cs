using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is an internal interface that represents the BannerView.
    //
    // It is intended to be implemented by the concrete platform specific
    // implementations of the Google Mobile Ads plugin. All interface methods
    // are intended for internal use only, so the API is subject to change
    // without notice.
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates the banner at the given size and screen position; the load, show, hide and
        /// destroy calls below all act on that one view.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
