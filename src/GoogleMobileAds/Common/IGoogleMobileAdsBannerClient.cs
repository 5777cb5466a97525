using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
    /// <summary>
    /// Banner operations behind the common API. Show, Hide and Destroy act on the view made by
    /// CreateBannerView.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient {
        // Create a banner ad.
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Load an ad request on the banner.
        void LoadAd(AdRequest request);

        // Show the current banner view on the screen.
        void ShowBannerView();

        // Hide the current banner view on the screen.
        void HideBannerView();

        // Destroy the banner ad and free its memory.
        void DestroyBannerView();
    }
}
