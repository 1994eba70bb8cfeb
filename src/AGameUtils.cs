using UnityEngine;

/// <summary>
/// Store links: the game's own page and the maker's listing.
/// </summary>
public static class AGameUtils
{
	public static void rateUsLink ()
	{
		Application.OpenURL ("market://details?id=" + Application.identifier);
	}

	public static void moreAppsLink ()
	{
		Application.OpenURL ("market://search?q=pub:" + Application.companyName);
	}
}
