// Stand-in for SocialConnector: there is no share sheet here, so Share logs what it was asked to
// share.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath)
	{
		Debug.Log("SocialConnector: share text: " + text);
		if (!string.IsNullOrEmpty(url)) Debug.Log("SocialConnector: share url: " + url);
		bool exists = !string.IsNullOrEmpty(imagePath) && File.Exists(imagePath);
		Debug.Log("SocialConnector: share image: " + imagePath + (exists ? " (exists)" : " (missing)"));
	}
}
