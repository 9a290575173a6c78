/*
 * Forwards SDK initialization with an app ID to a platform client that is created once, by
 * reflection, when the class is first used.
 */
using GoogleMobileAds.Common;
using System;
using System.Reflection;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        /// <summary>
        /// Built by the static initializer, so every Initialize call goes through this same client.
        /// </summary>
        private static readonly IMobileAdsClient client = GetMobileAdsClient();

        public static void Initialize(string appId)
        {
            client.Initialize(appId);
        }

        private static IMobileAdsClient GetMobileAdsClient()
        {
            // Dynamically load the factory class to help users out with unity typechecking issues
            // when including this class.
            Type factory = Type.GetType("GoogleMobileAds.GoogleMobileAdsClientFactory,Assembly-CSharp");
            // If Type.GetType finds no such type it returns null and this call throws; because it
            // runs from a static field initializer, the first use of MobileAds then fails with a
            // TypeInitializationException.
            MethodInfo mobileAdsClientGetter = factory.GetMethod("MobileAdsInstance",
                                                                 BindingFlags.Static
                                                                 | BindingFlags.Public);
            return (IMobileAdsClient)mobileAdsClientGetter.Invoke(null, null);
        }
    }
}
