// Stand-in declarations for the Google Play Games plug-in and the Android Gms bindings: just the
// types that the SDK files in src/GooglePlayGames and src/Com name and don't hold. Nothing calls
// them; they only let those files compile.
namespace GooglePlayGames
{
    public class TokenClient
    {
    }

    public class PlayGamesLocalUser
    {
        public class PlayerStats
        {
        }
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }

    public enum ResponseStatus
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }

    public class Status
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
