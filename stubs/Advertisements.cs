// Stand-in for the ad service (UnityEngine.Advertisements): no ads are shown; every ad is ready and
// reports Finished, unless a test sets Advertisement.result.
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
        /// <summary>What the next ad reports; null means that no ad is ready.</summary>
        public static ShowResult? result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) { }
        public static bool IsReady() => result != null;
        public static bool IsReady(string placementId) => IsReady();

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId);
            showOptions.resultCallback(result ?? ShowResult.Failed);
        }
    }
}
