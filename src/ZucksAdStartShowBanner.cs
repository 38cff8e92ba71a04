/*
 * Zucks banner that shows on Start and hides when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowBanner : ZucksAdNetworkBanner
{
	void Start ()
	{
		this.Show ();
	}

	void OnDestroy()
	{
		this.Hide();
	}
}
