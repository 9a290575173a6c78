using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // The client for the Google Mobile Ads Interstitial.
    public interface IInterstitialClient
    {
        // Raised when an ad request successfully loaded an ad.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad request failed to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad is shown.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the interstitial ad has returned to the application.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when user is about to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an interstitial ad using the specified ad unit ID.
        void CreateInterstitialAd(string adUnitId);

        // Loads the ad with the specified request.
        void LoadAd(AdRequest request);

        // Returns whether the ad has loaded.
        bool IsLoaded();

        // Shows the interstitial ad on the screen.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
}
