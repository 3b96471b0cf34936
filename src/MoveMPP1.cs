/// <summary>
/// Glides the remotely driven player-one tank to each received pose, as MoveMPP2 does for player
/// two.
/// </summary>
public class MoveMPP1 : MoveMPP2
{
}
