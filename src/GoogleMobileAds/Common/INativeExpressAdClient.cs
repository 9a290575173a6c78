using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // The client for the Google Mobile Ads Native Express Ad.
    public interface INativeExpressAdClient
    {
        // Raised when an ad request successfully loaded an ad.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad request failed to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when the native express ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the native express ad has returned to the application.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the user is about to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native express ad view using the specified ad unit ID and native express
        // ad size and places it at the specified position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize,
            AdPosition position);

        // Creates a native express ad view using the specified ad unit ID and native express
        // ad size and places it at at (x, y) in screen coordinates.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Loads the native express ad view with the specified ad request.
        void LoadAd(AdRequest request);

        // Shows the native express ad view on the screen.
        void ShowNativeExpressAdView();

        // Hides the native express ad view from the screen.
        void HideNativeExpressAdView();

        // Destroys the native express ad view.
        void DestroyNativeExpressAdView();
    }
}
