using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // The client for the Google Mobile Ads Banner.
    public interface IBannerClient
    {
        // Raised when an ad request successfully loaded an ad.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad request failed to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when the banner ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the open banner ad has returned to the application.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the user is about to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view using the specified ad unit ID and banner size
        // and places it at the specified position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a banner view using the specified ad unit ID and banner size
        // and places it at at (x, y) in screen coordinates.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Loads the banner view with the specified ad request.
        void LoadAd(AdRequest request);

        // Shows the banner view on the screen.
        void ShowBannerView();

        // Hides the banner view from the screen.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
