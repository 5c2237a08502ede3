// Stand-in for the engine's ads service (UnityEngine.Advertisements): once initialized an ad is
// ready, and showing it plays it to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static string gameId;
        public static int shown;
        public static void Initialize(string appId, bool testMode) { gameId = appId; }
        public static bool isReady() { return gameId != null; }
        public static void Show(string zoneId, ShowOptions options)
        {
            shown++;
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
