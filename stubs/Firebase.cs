// Stand-in for the Firebase SDK: the dependency check completes Available, and each Analytics call prints a line.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        /// <summary>
        /// Returns a task already complete with Available; the real check runs asynchronously and
        /// can report other statuses.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() { return Task.FromResult(DependencyStatus.Available); }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static void SetAnalyticsCollectionEnabled(bool enabled) { Debug.Log("analytics collection " + (enabled ? "on" : "off")); }

        public static void SetUserProperty(string name, string property) { Debug.Log("analytics user property " + name + " = " + property); }

        public static void SetUserId(string userId) { Debug.Log("analytics user " + userId); }

        public static void SetMinimumSessionDuration(TimeSpan timeSpan) { Debug.Log("analytics minimum session " + timeSpan); }

        public static void SetSessionTimeoutDuration(TimeSpan timeSpan) { Debug.Log("analytics session timeout " + timeSpan); }

        public static void LogEvent(string name) { Debug.Log("analytics event " + name); }
    }
}
