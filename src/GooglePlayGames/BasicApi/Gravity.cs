namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The values equal Android's Gravity constants.
	/// </summary>
	public enum Gravity {
		TOP = 48,
		BOTTOM = 80,
		LEFT = 3,
		RIGHT = 5,
		CENTER_HORIZONTAL = 1,
	} // end enum Gravity
}
