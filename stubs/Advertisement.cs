// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is fetched or shown; it prints
// what the service would have done. An ad is ready once the service is initialised.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string appId, bool testMode)
        {
            initialized = true;
            Console.WriteLine("[ads] Unity Ads initialised for game " + appId + (testMode ? " in test mode" : ""));
        }

        public static bool isReady() { return initialized; }

        public static void Show() { Console.WriteLine("[ads] Unity Ads would show an interstitial now"); }
    }
}
