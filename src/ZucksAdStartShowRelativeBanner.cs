/*
 * Zucks banner kept across scene loads, hidden when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner
{
	void Awake()
	{
		DontDestroyOnLoad (this);
	}
	void Start ()
	{
	}
	
	void OnDestroy()
	{
		this.Hide();
	}
}
