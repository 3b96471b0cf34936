// Stand-in for the Unity Ads service: Show answers at once with the result that
// StandIn.Engine.AdResult gives (default Finished); no ad is shown.
using System;
using StandIn;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(ShowOptions options) { options?.resultCallback?.Invoke(Engine.AdResult); }
    }
}

namespace StandIn
{
    public static partial class Engine
    {
        public static UnityEngine.Advertisements.ShowResult AdResult = UnityEngine.Advertisements.ShowResult.Finished;
    }
}
