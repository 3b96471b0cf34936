// Stand-ins for the Google Play Games plugin's types that the plugin fragments in src/ name
// (native configuration, status codes, player stats, the Android Gms API types): the types alone,
// with no members, since nothing calls them.
namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { }

    public class PlayerStats { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface PendingResult<R> { }

    public class GoogleApiClient { }

    public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
