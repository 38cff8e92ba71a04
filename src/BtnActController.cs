/*
 * Holds app-wide static flags that button scripts check before acting: separate ones for app-level
 * and game-level buttons, plus a web view flag. Offers methods to set them. The public handlers
 * turn both button flags back on, set AdsViewSeting.Instance.ShowIntersView, and then open a
 * share, review, developer page or video. The private scene loaders can still be reached by
 * SendMessage, which calls methods by name regardless of access.
 */
using UnityEngine;

//=============================================
//	Buttonの処理を変更することでさせることで
//	キーなども全て管理できる
//=============================================
public class BtnActController : MonoBehaviour
{
	//=================
	//	ボタン抑制	1ループのみ true
	//	アプリ抑制
	//	ゲーム抑制
	//=================
	public static bool GameButtonFlg {get; set;}

	public static bool AppButtonFlg {get; set;} 	//Sceneロード直後はbool:false  一回Loadしたらアプリ操作可能に
	
	public static bool WebViewFlg {get; set;}

	void Start ()
	{
		// Cleared whenever a controller starts, so each scene begins with the web view flag off.
		WebViewFlg = false;
	}
	
	/// <summary>
	/// Buttons the push flag.
	/// Bool設定
	/// </summary>
	/// <param name="AppFlg">If set to <c>true</c> app flg.</param>
	/// <param name="GameFlg">If set to <c>true</c> game flg.</param>

	public static void ButtonPushFlag(bool AppFlg,bool GameFlg)
	{
		AppButtonFlg = AppFlg;
		GameButtonFlg = GameFlg;
	}
	public static void ButtonPushFlag(bool AllButtonFlg)
	{
		AppButtonFlg = AllButtonFlg;
		GameButtonFlg = AllButtonFlg;
	}
	
	//----------------
	//JadgePopButton.cs
	//----------------
	private void AppLoadTitle()
	{
		Application.LoadLevel("SceneTop");
	}
	private void AppLoadStart()
	{
		Application.LoadLevel("ScenePlay");
	}
	private void AppLoadIllustratedBook()
	{
		Application.LoadLevel("SceneIllustratedBook");
	}
	private void AppLoadResult(int inResultsNo)
	{
		GameDataManager.Instance._ResultsNo = inResultsNo;
		// inResultsNo is 1-based: result 1 reads the first saved key, and 0 or below is out of
		// range.
		GameDataManager.Instance._Percentage = PreviewLabs.PlayerPrefs.GetInt(PrefsDataName._int_ResultValue[inResultsNo-1],0);
		Application.LoadLevel("SceneResults");
	}

	//=======================
	//MianPanel SettingPanel
	//=======================
	public void callTwitter()
	{
		ButtonPushFlag(true);
		AdsViewSeting.Instance.ShowIntersView = true;
		SocialManager.Instance.call_SNS_Default();
	}
	
	public void callReview()
	{
		ButtonPushFlag(true);
		AdsViewSeting.Instance.ShowIntersView = true;
		SocialManager.Instance.call_ReviewURL();
	}


	public void callWallApp()
	{
		AdsViewSeting.Instance.ShowIntersView = true;
		ButtonPushFlag(true);
		
		try
		{
			// A null reference thrown inside this call is caught and logged, and the flags set
			// above stay on.
			DevConnector.Instance.OpenURL_DevWeb();
		}
		catch(System.NullReferenceException e)
		{
			Debug.Log("ERROR NullReferenceException >> "+e);
		}
	}


	public void callVideoApp()
	{
		ButtonPushFlag(true);
		AdsViewSeting.Instance.ShowIntersView = true;
		
		try
		{
			AdsManager.instance.ctrlShowVideo();
		}
		catch(System.NullReferenceException e)
		{
			Debug.Log("ERROR NullReferenceException >> "+e);
		}
	}
	
	public void callWebView()
	{
		AdsViewSeting.Instance.ShowIntersView = true;
		// Only sets the flag; nothing here opens a view.
		WebViewFlg = true;
		ButtonPushFlag(true);
	}
}
