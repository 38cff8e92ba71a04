// Stand-in for the nend ad plug-in (NendUnityPlugin.AD): interstitial, banner and icon ads. No ad is fetched or drawn; each call is logged and answered as on a device with the ad ready.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdInterstitialLoadEventArgs : EventArgs
	{
	}

	public class NendAdInterstitialShowEventArgs : EventArgs
	{
	}

	public class NendAdInterstitialClickEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Full-screen ad. Instance is the last copy that woke; the object is kept across scenes.
	/// </summary>
	public class NendAdInterstitial : MonoBehaviour
	{
		public static NendAdInterstitial Instance { get; private set; }

		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		// Nobody taps here, so AdClicked is never raised.
#pragma warning disable CS0067
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;
#pragma warning restore CS0067

		void Awake()
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public void Load(string apiKey, string spotId)
		{
			Debug.Log("Nend: interstitial loaded " + spotId);
			if (AdLoaded != null)
				AdLoaded(this, new NendAdInterstitialLoadEventArgs());
		}

		public void Show(string spotId)
		{
			Debug.Log("Nend: interstitial shown " + spotId);
			if (AdShown != null)
				AdShown(this, new NendAdInterstitialShowEventArgs());
		}
	}

	/// <summary>
	/// What a banner and an icon row share: Load once with the IDs, then Show and Hide. The object
	/// is kept across scenes.
	/// </summary>
	public class NendAdView : MonoBehaviour
	{
		protected int spotId;
		protected string kind;

		public bool IsShown { get; protected set; }

		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		public void Load(string apiKey, int spotId)
		{
			this.spotId = spotId;
			Debug.Log("Nend: " + kind + " loaded " + spotId);
		}

		public void Hide()
		{
			if (!IsShown)
				return;
			IsShown = false;
			Debug.Log("Nend: " + kind + " hidden " + spotId);
		}
	}

	/// <summary>
	/// Banner: shown at a screen edge ("TOP" or "BOTTOM") with a margin from that edge.
	/// </summary>
	public class NendAdBanner : NendAdView
	{
		NendAdBanner() { kind = "banner"; }

		public void Show(string position, int margin)
		{
			IsShown = true;
			Debug.Log("Nend: banner shown " + spotId + " at " + position + " (margin " + margin + ")");
		}
	}

	/// <summary>
	/// Icon row: a number of icons of a size at a vertical edge ("TOP", "BOTTOM") and a horizontal
	/// place ("CENTER", "LEFT", "RIGHT") with margins from those edges.
	/// </summary>
	public class NendAdIcon : NendAdView
	{
		NendAdIcon() { kind = "icons"; }

		public void Show(int iconCount, int iconSize, string vertical, string horizontal, int marginVertical, int marginHorizontal)
		{
			IsShown = true;
			Debug.Log("Nend: " + iconCount + " icons of size " + iconSize + " shown " + spotId + " at " + vertical + " " + horizontal + " (margins " + marginVertical + ", " + marginHorizontal + ")");
		}
	}
}
