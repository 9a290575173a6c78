namespace GoogleMobileAds.Common
{
    // The client for GoogleMobileAds
    public interface IMobileAdsClient
    {
        // Initialize with the App Id passed from client
        void Initialize(string appId);
    }
}
