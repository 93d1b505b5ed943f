// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad network: Initialize makes every placement
// ready, and Show prints that an ad played and answers Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool ready;

        public static void Initialize(string gameId, bool testMode) => ready = true;
        public static bool IsReady() => ready;
        public static bool IsReady(string placementId) => ready;
        public static void Show() => Console.WriteLine("ad: video played");

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad: " + placementId + " played");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

