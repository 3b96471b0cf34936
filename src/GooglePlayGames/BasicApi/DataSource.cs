namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Chooses whether reads may use cached data or must go to the network.
	/// </summary>
	public enum DataSource {
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1,
	} // end enum DataSource
}
