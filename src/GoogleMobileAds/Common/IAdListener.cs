/*
 * Declares callbacks that raise ad lifecycle events, from loading or load failure through closing.
 */
namespace GoogleMobileAds.Common {
    internal interface IAdListener {
        void FireAdLoaded();
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }
}
