/*
 * Zucks interstitial kept across scene loads, hidden when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowInterstitial : ZucksAdNetworkInterstitial
{
	void Awake()
	{
		DontDestroyOnLoad (this);
	}
	void OnDestroy()
	{
		this.HideInterstitial();
	}
}
