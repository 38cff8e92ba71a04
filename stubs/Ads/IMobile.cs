// Stand-in for the i-mobile SDK Unity plug-in (full-screen and wall ads). No ad is fetched or drawn; each call is logged and answered as on a device with the ad ready.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	private static readonly HashSet<string> registered = new HashSet<string>();
	private static readonly HashSet<string> started = new HashSet<string>();

	public static void registerFullScreen(string publisherId, string mediaId, string spotId)
	{
		registered.Add(spotId);
		Debug.Log("i-mobile: registered full screen " + spotId + " (publisher " + publisherId + ", media " + mediaId + ")");
	}

	/// <summary>
	/// Starts a registered spot; an unregistered one is ignored.
	/// </summary>
	public static void start(string spotId)
	{
		if (!registered.Contains(spotId))
			return;
		started.Add(spotId);
		Debug.Log("i-mobile: started " + spotId);
	}

	/// <summary>
	/// Shows a spot that was registered and started; any other is ignored.
	/// </summary>
	public static void show(string spotId)
	{
		if (!started.Contains(spotId))
			return;
		Debug.Log("i-mobile: full screen shown " + spotId);
	}
}
