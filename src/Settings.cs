/**
<summary>
Holds the game's build settings.
</summary>
*/
public static class Settings
{
	/// <summary>
	/// The kinds of advertisement the game may show.
	/// </summary>
	public enum AdPolicys
	{
		Default,
		Family,
		Disabled
	}

	/// <summary>
	/// Family asks the ad networks for child-directed ads; Disabled shows none.
	/// </summary>
	public static AdPolicys AdPolicy = AdPolicys.Default;

	/// <summary>
	/// The Facebook features offered to the player.
	/// </summary>
	public static class FacebookSettings
	{
		public static string UrlToFanPage = "https://www.facebook.com/YOUR_FAN_PAGE";

		public static bool SharingEnabled = false;

		public static bool InvitingEnabled = false;
	}
}
