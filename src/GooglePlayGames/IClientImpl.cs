/*
 * Platform-specific operations the Play Games client needs: build platform configuration from
 * client settings, create a token client, fetch player statistics with a status code through a
 * callback, and position popups.
 */
namespace GooglePlayGames
{
	using System;
	using GooglePlayGames.BasicApi;
	using GooglePlayGames.Native;
	using GooglePlayGames.Native.PInvoke;

	internal interface IClientImpl
	{	
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

		TokenClient CreateTokenClient(bool reset);

		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

		void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
	}
}
