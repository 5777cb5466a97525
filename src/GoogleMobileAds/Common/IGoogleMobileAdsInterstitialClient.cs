using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
    /// <summary>
    /// Interstitial operations behind the common API. Each acts on the ad made by
    /// CreateInterstitialAd, and IsLoaded reports whether ShowInterstitial has anything to show.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient {
        // Call to initialize on interstitial.
        void CreateInterstitialAd(string adUnitId);

        // Call to make an ad request on the interstitial.
        void LoadAd(AdRequest request);

        // Return true if an ad has successfully loaded.
        bool IsLoaded();

        // Call to show an ad but only if loded.
        void ShowInterstitial();

        // Call to free the interstitial ad.
        void DestroyInterstitial();
    }
}
