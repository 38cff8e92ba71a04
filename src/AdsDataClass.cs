/*
 * Plain serializable containers for ad settings and run-time state, nested in one MonoBehaviour so
 * AdsManager can refer to them as AdsDataClass.X and edit them in the Unity inspector. Each ad
 * kind has a Property class and, for most kinds, a Data class with per-network keys and counters.
 * The Property class holds a prefab that AdsManager clones in its Awake, together with the cloned
 * component. Many settings come as _Android and _iOS inspector pairs next to a hidden unsuffixed
 * field that starts null or 0. AdsDeviceInfo is filled by AdsManager.setDeviceInfo before any ad
 * prefab is cloned.
 */
using UnityEngine;

public class AdsDataClass : MonoBehaviour
{
	[System.Serializable] public enum enumAdsPosH { BOTTOM, TOP }
	[System.Serializable] public enum enumAdsPosW { CENTER, LEFT, RIGHT }
	[System.Serializable] public enum enumBannerType { Banner, Rectangle, BannerW }
	/// <summary>
	/// setDeviceInfo never picks Unknown: any system language outside the listed cases falls back
	/// to English, the same value the AdsDeviceInfo constructor starts with.
	/// </summary>
	[System.Serializable] public enum enumLanguage { Japanese, English, Chinese, Chinese_Simplified, Chinese_Traditional, Korean, French, German, Italian, Spanish, Unknown }

	/// <summary>
	/// Not marked Serializable, so Unity neither saves nor shows it. Its values come only from
	/// AdsManager.setDeviceInfo at startup.
	/// </summary>
	public class AdsDeviceInfo
	{
		/// <summary>
		/// Screen size in density-independent units. On Android it is the pixel count divided by
		/// display density and rounded to nearest. Elsewhere it is the raw pixel count.
		/// </summary>
		public int iWDensity;
		public int iHDensity;
		/// <summary>
		/// Holds the Android display density itself, the same value for both axes, and 1 on other
		/// platforms.
		/// </summary>
		public float fWDIP;
		public float fHDIP;
		/// <summary>
		/// Stays 1 unless iWDensity exceeds 320, then becomes iWDensity / 320. For example, a width
		/// of 480 units gives 1.5, while 320 or less keeps 1.
		/// </summary>
		public float fRatioCalc;
		public enumLanguage enumLanguage;
		/// <summary>
		/// Diagonal in inches, from widthPixels/xdpi and heightPixels/ydpi on Android. It is 1 on
		/// other platforms and 0 until setDeviceInfo runs.
		/// </summary>
		public double dInch;

		public AdsDeviceInfo()
		{
			iWDensity = 0;
			iHDensity = 0;
			fWDIP = 0f;
			fHDIP = 0f;
			fRatioCalc = 1f;
			enumLanguage = enumLanguage.English;
			dInch = 0f;
		}
	}


	/// <summary>
	/// AdsManager hands control to AdsWWW only when bUseWWW is true. Otherwise it starts ads at
	/// once from the inspector values.
	/// </summary>
	[System.Serializable] public class AdsWWWInfo
	{
		public bool bUseWWW;
		/// <summary>
		/// Picks the folder: AdsManager appends "Dev/" when true and "Pub/" when false, once in its
		/// Awake, so the base URL needs its trailing slash.
		/// </summary>
		public bool bModeDev;
		public float fTimeOut;
		
		public string URL;
		[HideInInspector] public string Ver_Android;
		[HideInInspector] public string Ver_iOS;
		/// <summary>
		/// Left null here. AdsManager copies the Android file names into Ver and Setting before
		/// starting the fetch.
		/// </summary>
		[HideInInspector] public string Ver;
		[HideInInspector] public string Setting_Android;
		[HideInInspector] public string Setting_iOS;
		[HideInInspector] public string Setting;

		public AdsWWWInfo()
		{
			bUseWWW = false;
			bModeDev = false;
			fTimeOut = 30f;

			// Base address only; the Dev/ or Pub/ folder is appended at run time.
			URL = "http://ads-config.example/app-dev/AdsWWW/v1.2/~~/";
			Ver_Android = "Android_Ver.txt";
			Ver_iOS = "iOS_Ver.txt";
			Ver = null;
			Setting_Android = "Android_Setting.json";
			Setting_iOS = "iOS_Setting.json";
			Setting = null;
		}
	}

	//Banner
	[System.Serializable] public class AdsPropertyBanner
	{
		/// <summary>
		/// AdsManager clones this prefab, gives the clone the prefab's name and stores the clone's
		/// AdsManagerBanner in gcAdsBanner, so gcAdsBanner points at the scene copy. A null prefab
		/// leaves gcAdsBanner null, and AdsManager then skips that slot.
		/// </summary>
		public GameObject goAdsBanner;

		[HideInInspector] public AdsManagerBanner gcAdsBanner;

		public AdsPropertyBanner()
		{
			goAdsBanner = null;
			gcAdsBanner = null;
		}
	}
	
	[System.Serializable] public class AdsDataBanner
	{
		public enumBannerType E_BannerType;
		[HideInInspector] public int iNumber;
		public int iPinchNum;
		public float fSwitchTime;
		public int iRateNend;
		public int iRateZucks;
		public bool bAdjust;
		[HideInInspector] public int iDispNumNend;
		[HideInInspector] public int iDispNumZucks;
		public enumAdsPosH E_AdsPosH;
		public int iMarginBottom;
		public int iMarginTop;

		[HideInInspector] public bool bPreparaNend;
		[HideInInspector] public bool bPreparaZucks;

		[HideInInspector] public bool bUseNend;
		[HideInInspector] public bool bUseZucks;

		[HideInInspector] public string strNowAdn;
		[HideInInspector] public string strPrevAdn;

		public GameObject goNend;
		public NendUnityPlugin.AD.NendAdBanner gcNend;
		public string NendApiKey_Android;
		public int NendSpotId_Android;
		public string NendApiKey_iOS;
		public int NendSpotId_iOS;
		[HideInInspector] public string NendApiKey;
		[HideInInspector] public int NendSpotId;

		public GameObject goZucks;
		public ZucksAdStartShowRelativeBanner gcZucks;
		public string ZucksMediaID_Android;
		public string ZucksMediaID_iOS;
		[HideInInspector] public string ZucksMediaID;

		public AdsDataBanner()
		{
			E_BannerType = enumBannerType.Banner;
			iNumber = 0;
			iPinchNum = 0;
			fSwitchTime = 20f;
			iRateNend = 0;
			iRateZucks = 0;
			bAdjust = false;
			iDispNumNend = 0;
			iDispNumZucks = 0;
			E_AdsPosH = enumAdsPosH.BOTTOM;
			iMarginBottom = 0;
			iMarginTop = 0;
			
			bPreparaNend = false;
			bPreparaZucks = false;
			
			bUseNend = false;
			bUseZucks = false;
			
			strNowAdn = null;
			strPrevAdn = null;
			
			goNend = null;
			gcNend = null;
			NendApiKey_Android = null;
			NendSpotId_Android = 0;
			NendApiKey_iOS = null;
			NendSpotId_iOS = 0;
			NendApiKey = null;
			NendSpotId = 0;
			goZucks = null;
			gcZucks = null;
			ZucksMediaID_Android = null;
			ZucksMediaID_iOS = null;
			ZucksMediaID = null;
		}
	}

	//Icon
	[System.Serializable] public class AdsPropertyIcon
	{
		public GameObject goAdsIcon;

		[HideInInspector] public AdsManagerIcon gcAdsIcon;

		public AdsPropertyIcon()
		{
			goAdsIcon = null;
			gcAdsIcon = null;
		}
	}

	[System.Serializable] public class AdsDataIcon
	{
		/// <summary>
		/// Zero-based slot in AdsManager.CArr_AdsIcon. AdsManager writes it on the prefab's
		/// component just before cloning, so the scene copy carries the same value.
		/// </summary>
		[HideInInspector] public int iNumber;
		public float fSwitchTime;
		public int iPinchNum;
		[HideInInspector] public int iDispNumNend;
		public enumAdsPosH E_AdsPosH;
		public enumAdsPosW E_AdsPosW;
		public int iIconNum;
		public int iIconSize;
		public int iMarginBottom;
		public int iMarginTop;
		public int iMarginLeft;
		public int iMarginRight;

		[HideInInspector] public bool bUseNend;
		
		[HideInInspector] public string strNowAdn;
		[HideInInspector] public string strPrevAdn;
		
		public GameObject goNend;
		public NendUnityPlugin.AD.NendAdIcon gcNend;
		public string NendApiKey_Android;
		public int NendSpotId_Android;
		[HideInInspector] public string NendApiKey;
		[HideInInspector] public int NendSpotId;

		public AdsDataIcon()
		{
			iNumber = 0;
			fSwitchTime = 10f;
			iPinchNum = 0;
			iDispNumNend = 0;
			E_AdsPosH = enumAdsPosH.TOP;
			E_AdsPosW = enumAdsPosW.CENTER;
			iIconNum = 0;
			iIconSize = 50;
			iMarginBottom = 0;
			iMarginTop = 0;
			iMarginLeft = 0;
			iMarginRight = 0;

			bUseNend = false;
			
			strNowAdn = null;
			strPrevAdn = null;
			
			goNend = null;
			gcNend = null;
			NendApiKey_Android = null;
			NendSpotId_Android = 0;
			NendApiKey = null;
			NendSpotId = 0;
		}
	}

	//Inters
	[System.Serializable] public class AdsPropertyInters
	{
		public GameObject goAdsInters;
		
		[HideInInspector] public AdsManagerInters gcAdsInters;
		
		public AdsPropertyInters()
		{
			goAdsInters = null;
			gcAdsInters = null;
		}
	}

	[System.Serializable] public class AdsDataInters
	{
		public int iFrequency;
		[HideInInspector] public int iCountFrequency;
		public float fInterval;
		public int iRateNend;
		public int iRateIm;
		public int iRateZucks;
		[HideInInspector] public int iDispNumNend;
		[HideInInspector] public int iDispNumIm;
		[HideInInspector] public int iDispNumZucks;
		[HideInInspector] public bool bOnDisp;

		[HideInInspector] public bool bUseNend;
		[HideInInspector] public bool bUseIm;
		[HideInInspector] public bool bUseZucks;

		public GameObject goNend;
		/// <summary>
		/// Spot IDs here are strings, while the banner and icon data keep them as int.
		/// </summary>
		public NendUnityPlugin.AD.NendAdInterstitial gcNend;//NendAdInterstitial
		public string NendApiKey_Android;
		public string NendSpotId_Android;
		public string NendApiKey_iOS;
		public string NendSpotId_iOS;
		[HideInInspector] public string NendApiKey;
		[HideInInspector] public string NendSpotId;

		public string ImPublisherId;
		public string ImMediaId_Android;
		public string ImMediaId_iOS;
		public string ImSpotId_Android;
		public string ImSpotId_iOS;
		[HideInInspector] public string ImMediaId;
		[HideInInspector] public string ImSpotId;

		public GameObject goZucks;
		public ZucksAdStartShowInterstitial gcZucks;
		public string ZucksMediaID_Android;
		public string ZucksMediaID_iOS;
		[HideInInspector] public string ZucksMediaID;
	
		public AdsDataInters()
		{
			iFrequency = 1;
			iCountFrequency = 0;
			fInterval = 1.4f;
			iRateNend = 1;
			iRateIm = 0;
			iRateZucks = 0;
			iDispNumNend = 0;
			iDispNumIm = 0;
			iDispNumZucks = 0;
			bOnDisp = false;
			
			bUseNend = false;
			bUseIm = false;
			bUseZucks = false;
			
			goNend = null;
			gcNend = null;
			NendApiKey_Android = null;
			NendSpotId_Android = null;
			NendApiKey_iOS = null;
			NendSpotId_iOS = null;
			NendApiKey = null;
			NendSpotId = null;
			
			ImPublisherId = null;
			ImMediaId_Android = null;
			ImMediaId_iOS = null;
			ImMediaId = null;
			ImSpotId_Android = null;
			ImSpotId_iOS = null;
			ImSpotId = null;
			
			ZucksMediaID_Android = null;
			ZucksMediaID_iOS = null;
			ZucksMediaID = null;
		}
	}

	//Wall
	[System.Serializable] public class AdsPropertyWall
	{
		public GameObject goAdsWall;

		[HideInInspector] public AdsManagerWall gcAdsWall;

		public AdsPropertyWall()
		{
			goAdsWall = null;
			gcAdsWall = null;
		}
	}

	[System.Serializable] public class AdsDataWall
	{
		[HideInInspector] public bool bUseIm;
		public string ImPublisherId;
		public string ImMediaId;
		public string ImSpotId;

		public AdsDataWall()
		{
			bUseIm = false;
			ImPublisherId = null;
			ImMediaId = null;
			ImSpotId = null;
		}
	}

	[System.Serializable] public class AdsDataVideo
	{
		public VideoReward C_VideoReward;
		[HideInInspector] public bool bUseUnity;
		public string UnityAdsGameId_Android;
		public string UnityAdsGameId_iOS;
		[HideInInspector] public string UnityAdsGameId;
		public string[] ZoneName_Android;
		public string[] ZoneName_iOS;
		
		public AdsDataVideo()
		{
			C_VideoReward = null;
			bUseUnity = false;
			UnityAdsGameId_Android = null;
			UnityAdsGameId_iOS = null;
			UnityAdsGameId = null;
			// Empty arrays rather than null, so reading Length or looping over zone names sees
			// zero entries instead of a null reference.
			ZoneName_Android = new string[]{};
			ZoneName_iOS = new string[]{};
		}
	}
}
