/*
 * Fills each configured banner's label at startup and opens Google Play pages when banners are
 * pressed, either the developer's app list or one app's details page. Each banner entry in
 * C_AppData pairs a label with its info text and store identifiers. Both store actions set the
 * button push flag and log nothing unless the URL is empty.
 */
using UnityEngine;
using UnityEngine.Analytics;

//-------------------------------------------------------------
//	バナー起動処理クラス
//　	ターゲットアプリのパッケージIdを退避しておき、
//　	ターゲットアプリを外部起動させる処理を記述
//
//	@note
//　	バナー画像が押下された際の起動指示を外部起動に切り替える。
//
//-------------------------------------------------------------

public class AppBannerManager : MonoBehaviour {
	//起動対象アプリの登録
	[SerializeField] string Android_DevID;
	/// <summary>
	/// Serialized but not read by any method here.
	/// </summary>
	[SerializeField] private string WebViewURL_iOS;
	[SerializeField]
	private Class_AppData[] C_AppData;

	/// <summary>
	/// One banner entry; every element needs uil_Info assigned, because SetInfoData writes to it
	/// without a null check.
	/// </summary>
	[System.Serializable]
	private class Class_AppData
	{
		public UILabel uil_Info;
		public string	LoadText = "Banner_01";
		public string InfoText = string.Empty;
		public string Android_PackageName = string.Empty;
		public string	iOS_ID = string.Empty;
	}
	
	void Awake () 
	{
		SetInfoData();
	}
	
	private void SetInfoData()
	{
		foreach (Class_AppData m_Data in C_AppData) 
		{
			// Each label shows a down-arrow prefix followed by its InfoText, e.g. InfoText "New"
			// becomes "▼New".
			m_Data.uil_Info.text =  "▼" +  m_Data.InfoText;
		}
	}

	public void call_OsusumeWebView(){
		BtnActController.ButtonPushFlag(true);
		string url = string.Empty;
		// Android_DevID is appended as the id query value of the Play Store developer page.
		url = "https://play.google.com/store/apps/developer?id=" + Android_DevID;
		Application.OpenURL(url);
	}

	/// <summary>
	/// m_Index must lie between 1 and C_AppData.Length; 0 or larger values make the array read
	/// below throw IndexOutOfRangeException after the analytics step.
	/// </summary>
	private void Call_AppBanner(int m_Index ){
		// Banner indexes are 1-based, so index 1 reads C_AppData[0].
		int AppListIndex = m_Index-1;
		string url = string.Empty;
		BtnActController.ButtonPushFlag(true);
	
		// Indexes above 2 still open the store page but send no analytics event.
		switch(AppListIndex){
		// Analytics event names are tied to the banner's place in C_AppData, not to its package name.
		case 0: Analytics.CustomEvent("ResultBanner_BubbleMea",new System.Collections.Generic.Dictionary<string, object>(){{"Click",1}});
			break;
			
		case 1:Analytics.CustomEvent("ResultBanner_arisunoSeisin",new System.Collections.Generic.Dictionary<string, object>(){{"Click",1}});
			break;
			
		case 2: Analytics.CustomEvent("ResultBanner_StarPrince",new System.Collections.Generic.Dictionary<string, object>(){{"Click",1}});
			break;
		}
		
		// For m_Index 2 this reads C_AppData[1].Android_PackageName into the details URL.
		url = "https://play.google.com/store/apps/details?id=" + C_AppData[AppListIndex].Android_PackageName;
		
		if(string.Empty != url){
			Application.OpenURL(url);
			}else{
				Debug.Log("CallApp Don't URL");
			}
	}
}
