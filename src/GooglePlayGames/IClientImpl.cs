/*
 * Declares the platform hooks the client needs: building a platform configuration, creating a
 * token client with an optional reset, and fetching player stats through a native API pointer and
 * a callback.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.SavedGame;
    using GooglePlayGames.Native.PInvoke;

    internal delegate void ReportProgress(string id, double progress,
        Action<bool> callback);

    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(IntPtr apiClient,
            Action<CommonStatusCodes, PlayGamesLocalUser.PlayerStats> callback);
    }
}
