using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // The client for the Google Mobile Ads ad loader.
    public interface IAdLoaderClient
    {
        // Raised when a custom native template ad has been loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Raised when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Loads a new native ad with the specified request.
        void LoadAd(AdRequest request);
    }
}
