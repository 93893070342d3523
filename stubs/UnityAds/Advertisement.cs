// Stand-in for Unity Ads (UnityEngine.Advertisements): once initialized every placement is ready, and a shown ad finishes (watched) on the loop thread.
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
        // Test knob: how a shown ad ends.
        public static ShowResult StandInResult = ShowResult.Finished;

        static bool initialized;

        public static void Initialize(string gameId) { initialized = true; }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = initialized ? StandInResult : ShowResult.Failed;
            EngineHost.Post(() => showOptions.resultCallback?.Invoke(result));
        }
    }
}
