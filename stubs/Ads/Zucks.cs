// Stand-in for the Zucks Ad Network plug-in: banner and interstitial base classes of src/ZucksAdStart*.cs. No ad is fetched or drawn; each call is logged and answered as on a device with the ad ready.
using System;
using UnityEngine;

/// <summary>
/// Banner for MediaId, shown at Position ("TOP" or "BOTTOM") with Margin from that edge. Defines no
/// message methods, so the subclasses' Awake, Start and OnDestroy are the ones called.
/// </summary>
public class ZucksAdNetworkBanner : MonoBehaviour
{
	public string MediaId;
	public string Position = "BOTTOM";
	public int Margin;

	public bool IsShown { get; private set; }

	public void Show()
	{
		IsShown = true;
		Debug.Log("Zucks: banner shown " + MediaId + " at " + Position + " (margin " + Margin + ")");
	}

	public void Hide()
	{
		if (!IsShown)
			return;
		IsShown = false;
		Debug.Log("Zucks: banner hidden " + MediaId);
	}
}

/// <summary>
/// Full-screen ad. Defines no message methods, so the subclass's Awake and OnDestroy are the ones
/// called.
/// </summary>
public class ZucksAdNetworkInterstitial : MonoBehaviour
{
	public string MediaId;

	private string shownMediaId;

	/// <summary>
	/// Shows the ad for mediaId; callback (may be null) is called once it is on screen.
	/// </summary>
	public void ShowInterstitial(string mediaId, Action callback)
	{
		shownMediaId = mediaId;
		Debug.Log("Zucks: interstitial shown " + mediaId);
		if (callback != null)
			callback();
	}

	public void HideInterstitial()
	{
		if (shownMediaId == null)
			return;
		Debug.Log("Zucks: interstitial hidden " + shownMediaId);
		shownMediaId = null;
	}
}
