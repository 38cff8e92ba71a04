using UnityEngine;
using System;

using AOT;


public class AdsManager : MonoBehaviour
{
	#region private
	private static AdsManager AdsManagerInstance = null;

	//DebugMode
	public bool bOnGui;
	public GameObject goFelloPush;
	private GameObject goTmp;
	private bool bAdAwake;

	//Banner
	public int iBannerNumInspector;
	[HideInInspector] public bool bBannerFit;

	//GUI
	private Rect recOnGui;

	[HideInInspector]
	public AdfurikunMovieRewardUtility AdfuriMovie;
	
	private string VideoID;
	public bool MoviReward;
	#endregion

	#region public
	[HideInInspector] public GameObject goNendAdNative;
	[HideInInspector] public bool AdsViewFlg = true;
	[HideInInspector] public bool Task = true;

	public AdsDataClass.AdsWWWInfo C_AdsWWWInfo = new AdsDataClass.AdsWWWInfo();
	[HideInInspector] public AdsDataClass.AdsDeviceInfo C_AdsDeviceInfo = new AdsDataClass.AdsDeviceInfo();
	[HideInInspector] public bool[] bAwakeLastShowBanner = new bool[0];
	[HideInInspector] public bool[] bAwakeLastShowIcon = new bool[0];
	#endregion

	#region Inspector
	public AdsDataClass.AdsPropertyBanner[] CArr_AdsBanner = new AdsDataClass.AdsPropertyBanner[0];
	public int iIconNumInspector;
	public AdsDataClass.AdsPropertyIcon[] CArr_AdsIcon = new AdsDataClass.AdsPropertyIcon[0];
	public AdsDataClass.AdsPropertyInters C_AdsInters = new AdsDataClass.AdsPropertyInters();
	public AdsDataClass.AdsPropertyWall C_AdsWall = new AdsDataClass.AdsPropertyWall();
	#endregion


	/* Ads外でも使う関数系 */
	public void Get_AdsView()
	{
		AdsViewFlg = PreviewLabs.PlayerPrefs.GetBool("AdsViewFlg", true);
	}
	public void Set_AdsView(bool View)
	{
		AdsViewFlg = View;
		PreviewLabs.PlayerPrefs.SetBool("AdsViewFlg", View);
		PreviewLabs.PlayerPrefs.Flush();
	}
	/* END Ads外でも使う関数系 */

	

	
	void OnGUI() {
		if(bOnGui) GUI.TextField(recOnGui, string.Empty);
	}

	//singleton
	public static AdsManager instance
	{
		get{ return AdsManagerInstance; }
	}
	void Awake ()
	{
		if(AdsManagerInstance != null)
		{
			GameObject.Destroy(this.gameObject);
			return;
		}

		Screen.fullScreen = false;

		Get_AdsView();

		AdsManagerInstance = this;
		DontDestroyOnLoad(this.gameObject);
		
		bAwakeLastShowBanner = new bool[iBannerNumInspector];
		bAwakeLastShowIcon = new bool[iIconNumInspector];


		setDeviceInfo();

		//create banner
		if (0 < CArr_AdsBanner.Length) {
			for (int i = 0; i < CArr_AdsBanner.Length; i++) {
				if (CArr_AdsBanner [i].goAdsBanner != null) {
					CArr_AdsBanner [i].gcAdsBanner = CArr_AdsBanner [i].goAdsBanner.GetComponent<AdsManagerBanner> ();
					goTmp = Instantiate (CArr_AdsBanner [i].goAdsBanner);
					goTmp.name = CArr_AdsBanner [i].goAdsBanner.name;
					CArr_AdsBanner [i].gcAdsBanner = goTmp.GetComponent<AdsManagerBanner> ();
				}
			}
		}

		//create icon
		if (0 < CArr_AdsIcon.Length) {
			for (int i = 0; i < CArr_AdsIcon.Length; i++) {
				if (CArr_AdsIcon [i].goAdsIcon != null) {
					CArr_AdsIcon [i].gcAdsIcon = CArr_AdsIcon [i].goAdsIcon.GetComponent<AdsManagerIcon> ();
					CArr_AdsIcon [i].gcAdsIcon.C_AdsDataIcon.iNumber = i;
					goTmp = Instantiate (CArr_AdsIcon [i].goAdsIcon);
					goTmp.name = CArr_AdsIcon [i].goAdsIcon.name;
					CArr_AdsIcon [i].gcAdsIcon = goTmp.GetComponent<AdsManagerIcon> ();
				}
			}
		}

		//create inters
		if (C_AdsInters.goAdsInters != null) {
			goTmp = Instantiate (C_AdsInters.goAdsInters);
			goTmp.name = C_AdsInters.goAdsInters.name;
			C_AdsInters.gcAdsInters = goTmp.GetComponent<AdsManagerInters> ();
		}
		
		//create wall
		if (C_AdsWall.goAdsWall != null) {
			goTmp = Instantiate (C_AdsWall.goAdsWall);
			goTmp.name = C_AdsWall.goAdsWall.name;
			C_AdsWall.gcAdsWall = goTmp.GetComponent<AdsManagerWall> ();
		}

		if (!C_AdsWWWInfo.bUseWWW) {
			AdAwake();
		} else {
			if (C_AdsWWWInfo.bModeDev)
				C_AdsWWWInfo.URL += "Dev/";
			else
				C_AdsWWWInfo.URL += "Pub/";
			
			C_AdsWWWInfo.Ver = C_AdsWWWInfo.Ver_Android;
			C_AdsWWWInfo.Setting = C_AdsWWWInfo.Setting_Android;

			gameObject.GetComponent<AdsWWW> ().WWWConnectStart();
		}

		goTmp = null;
	}

	


	void Start() {
		Video_Init();
	}

	//initialize
	public void AdAwake() {
		//banner
		if (0 < CArr_AdsBanner.Length) {
			for (int i = 0; i < CArr_AdsBanner.Length; i++) {
				if (CArr_AdsBanner [i].gcAdsBanner != null)
					CArr_AdsBanner [i].gcAdsBanner.AwakeBanner ();
			}
		}
		//icon
		if (0 < CArr_AdsIcon.Length) {
			for (int i = 0; i < CArr_AdsIcon.Length; i++) {
				if (CArr_AdsIcon [i].gcAdsIcon != null)
					CArr_AdsIcon [i].gcAdsIcon.AwakeIcon ();
			}
		}
		//inters
		if (C_AdsInters.gcAdsInters != null) {
			C_AdsInters.gcAdsInters.AwakeInters ();
		}
		
		// ON!!
		bAdAwake = true;
		
		//banner
		for (int i = 0; i < bAwakeLastShowBanner.Length; i++) {
			ctrlShowBanner(i+1, bAwakeLastShowBanner[i]);
		}
		//icon
		for (int i = 0; i < bAwakeLastShowIcon.Length; i++) {
			ctrlShowIcon(i+1, bAwakeLastShowIcon[i]);
		}
	}






	//banner-------------------------------
	public void ctrlShowBanner(int iTarget, bool bShow) {
		
		if (!AdsViewFlg)
			bShow = false;
		
		if (CArr_AdsBanner.Length < iTarget || CArr_AdsBanner [iTarget - 1].gcAdsBanner == null)
			return;
		
		if (bAdAwake) {
			if (bShow)
				CArr_AdsBanner [iTarget - 1].gcAdsBanner.setDispersion ();
			else
				CArr_AdsBanner [iTarget - 1].gcAdsBanner.setHide ();
		} else if (iTarget <= bAwakeLastShowBanner.Length)	//未起動時の為に保存しておく
			bAwakeLastShowBanner [iTarget - 1] = bShow;
	}
	
	//icon-------------------------------
	public void ctrlShowIcon(int iTarget, bool bShow) {

		if (!AdsViewFlg)
			bShow = false;

		if (CArr_AdsIcon.Length < iTarget || CArr_AdsIcon [iTarget - 1].gcAdsIcon == null)
			return;
		
		if (bAdAwake) {
			if (bShow)
				CArr_AdsIcon [iTarget - 1].gcAdsIcon.setDispersion ();
			else
				CArr_AdsIcon [iTarget - 1].gcAdsIcon.setHide ();
		} else if (iTarget <= bAwakeLastShowIcon.Length)	//未起動時の為に保存しておく
			bAwakeLastShowIcon [iTarget - 1] = bShow;
	}
	
	//inters-------------------------------
	public void ctrlShowInters(bool bFrequency = true, float fInterval = 9999f) {

		if (!AdsViewFlg)
			return;

		if (bAdAwake && C_AdsInters.gcAdsInters != null) {
			C_AdsInters.gcAdsInters.setDispersion(bFrequency, fInterval);
		}
	}
	
	//wall-------------------------------
	public void ctrlShowWall() {

		if (!AdsViewFlg)
			return;
		
		if (C_AdsWall.gcAdsWall != null)
			C_AdsWall.gcAdsWall.setShow();
	}



	/*****Video****/
	private void Video_Init() {
		VideoID = AdfuriMovie.config.androidAppID;
		MoviReward = false;
		AdfuriMovie.initializeMovieReward (VideoID);

		AdfuriMovie.setMovieRewardSrcObject(gameObject);
	}
	//再読み込
	public void ReloadMovie()
	{
		Video_Init();
	}
	//動画再生のチェック
	public bool CheckShowVideo()
	{
		if( AdfuriMovie.isPreparedMovieReward (VideoID) )
			return true;

		return false;
	}
	//動画再生
	public void ctrlShowVideo()
	{
		if( CheckShowVideo() )
		{
			AdsViewSeting.Instance.ShowIntersView = true;
			MoviReward = false;
			AdfuriMovie.playMovieReward(VideoID);
		}
	}
	//動画再生：報酬ON
	public void ctrlShowVideo_OnReward()
	{
		if( CheckShowVideo() )
		{
			AdsViewSeting.Instance.ShowIntersView = true;
			MoviReward = true;
			AdfuriMovie.playMovieReward(VideoID);
		}
	}

	public void NendAdNative_View(bool mView)
	{
		if( null != goNendAdNative )
		{
			goNendAdNative.SetActive(mView);
		}
	}

	/********/

	//デバイス情報取得
	private void setDeviceInfo()
	{
		//言語
		//enum
		switch (Application.systemLanguage) {
			case SystemLanguage.Japanese:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Japanese;
				break;
			case SystemLanguage.English:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.English;
				break;
			case SystemLanguage.Chinese:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Chinese;
				break;
			case SystemLanguage.ChineseSimplified:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Chinese_Simplified;
				break;
			case SystemLanguage.ChineseTraditional:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Chinese_Traditional;
				break;
			case SystemLanguage.Korean:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Korean;
				break;
			case SystemLanguage.French:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.French;
				break;
			case SystemLanguage.German:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.German;
				break;
			case SystemLanguage.Italian:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Italian;
				break;
			case SystemLanguage.Spanish:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Spanish;
				break;
			default:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.English;
				break;
		}

		//画素数
		C_AdsDeviceInfo.iWDensity = getDensitySizePub(Screen.width);
		C_AdsDeviceInfo.iHDensity = getDensitySizePub(Screen.height);

		//DIP
		C_AdsDeviceInfo.fWDIP = getDIP(Screen.width);
		C_AdsDeviceInfo.fHDIP = getDIP(Screen.height);

		//画素数とDIP比較 画素数多い方 320以上なら調整値計算
		if (320 < C_AdsDeviceInfo.iWDensity) {
			C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320f;
		}

		//インチ数計算
		C_AdsDeviceInfo.dInch = getInch();
	}
	
	//サイズ取得
	private static int getDensitySizePub(int size) {
#if UNITY_ANDROID
		AndroidJavaObject dm = new AndroidJavaObject("android.util.DisplayMetrics");
		
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject wm = currentActivity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = wm.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics", dm);
		
		float density = dm.Get<float>("density");
		return (int)(size / density + 0.5f);
#else
		return size;
#endif
	}

	//DIP取得
	private static float getDIP(int size) {
#if UNITY_ANDROID
		AndroidJavaObject dm = new AndroidJavaObject("android.util.DisplayMetrics");
		
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject wm = currentActivity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = wm.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics", dm);
		
		float density = dm.Get<float>("density");
		return density;
#else
		return 1f;
#endif
	}
	
	//インチ数取得
	private static double getInch() {
#if UNITY_ANDROID
		AndroidJavaObject dm = new AndroidJavaObject("android.util.DisplayMetrics");
		
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject wm = currentActivity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = wm.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics", dm);
		
		float xDpi = dm.Get<float>("xdpi");
		float yDpi = dm.Get<float>("ydpi");
		
		int widthPixels = dm.Get<int>("widthPixels");
		int heightPixels = dm.Get<int>("heightPixels");
		
		float widthInches = widthPixels / xDpi;
		float heightInches = heightPixels / yDpi;
		
		double diagonalInches = System.Math.Sqrt(widthInches*widthInches + heightInches*heightInches);
		
		return diagonalInches;
#else
		return 1f;
#endif
	}











	//test用関数---------------------------------------------------------
	public void testMoveScene(string[] strArrArg) {
		Application.LoadLevel("Extension" + strArrArg[0]);
	}
	
	public void testCtrlBanner(string[] strArr) {
		
		bool bShow = false;
		if (strArr[0] == "Show")
			bShow = true;
		
		ctrlShowBanner(int.Parse(strArr[1]), bShow);
	}
	
	public void testCtrlIcon(string[] strArr) {
		
		bool bShow = false;
		if (strArr[0] == "Show")
			bShow = true;
		
		ctrlShowIcon(int.Parse(strArr[1]), bShow);
	}
	
	public void testIntersFrequencyOn() {
		ctrlShowInters(true, 9999f);
	}

	public void testIntersFrequencyOff() {
		ctrlShowInters(false, 9999f);
	}
	
	public void testCtrlWall(string[] strArr) {
		ctrlShowWall();
	}
	
	public void testWallAdn(string[] strArr) {
	}
	
	public void testCtrlWV(string[] strArr) {
	}
	
}
