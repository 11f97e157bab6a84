// Stand-in for Unity Ads (UnityEngine.Advertisements): always supported and ready; Show reports Finished
// to the callback at once. No ad is shown.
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
        public static bool isSupported { get { return true; } }
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.Error.WriteLine("Advertisement.Show: " + placementId);
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
