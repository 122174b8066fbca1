// Stand-in for the Unity Ads SDK: supported, ready once initialized, and a shown ad plays to its end at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported { get { return true; } }
        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Unity Ads initialized");
        }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show() { Show(null, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads video shown" + (placementId == null ? "" : " (" + placementId + ")"));
            // The callback runs inside Show with Finished, unlike Unity Ads, where it comes once
            // the ad closes.
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
