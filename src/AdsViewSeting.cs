/*
 * Singleton that turns the banners and the Nend native icon on or off for each scene through
 * AdsManager, half a second after every scene load. It also re-shows an interstitial when the app
 * resumes from a pause, unless the pause came from a Zucks interstitial. Awake decides whether the
 * screen is tall enough for the icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/*
 * 広告の表示設定
 */
public class AdsViewSeting : MonoBehaviour {

	//インスタンス作業中
	private static AdsViewSeting myInstance;
	/// <summary>
	/// Set by the first Awake only; later instances keep running but do not replace it.
	/// </summary>
	public static AdsViewSeting Instance { get{return myInstance;} }


	[HideInInspector]
	public bool AdsIconDisplaySizeViewFlg;

	/// <summary>
	/// ディスプレイ解像度とアスペクト比の取得(Viewで使用)
	/// </summary>
	void Awake(){
		//リロード時に再取得
		if (null == myInstance) {
			myInstance = this;
			AdsIconDisplaySizeRatio ();
		}
	}

	/// <summary>
	/// ディスプレイ解像度に比を画像に適応
	/// </summary>
	void AdsIconDisplaySizeRatio()
	{
		
		// Dividing both sides by the same value leaves height/width unchanged. A 1080x1920 screen
		// gives 1.78 and sets the flag; a 1536x2048 screen gives 1.33 and clears it.
		float GCD = MyLibrary.MyMethod.GreatestCommonDivisor (Screen.height, Screen.width);
		
		float basicResolutionH = Screen.height / GCD;
		float basicResolutionW = Screen.width / GCD;
		
		AdsIconDisplaySizeViewFlg = basicResolutionH / basicResolutionW >= 1.64f ? true : false;

	}

	public bool ApplicationPauseAdView = true;
	private bool ApplicationPauseFLg;

	[HideInInspector]
	public bool ShowIntersView;

	private bool Banner_1 = false;  //バナー1上部表示
	private bool Banner_2 = false;  //バナー2上部表示
	private bool Banner_3 = false;  //バナー3下部表示
	private bool Icon_1  = false;   //おすすめアイコン

	void OnLevelWasLoaded (){

		Ads_Refresh ();
	}

	public void Ads_Refresh(){
		
		// Stopping by name before starting means only one delayed refresh is pending after rapid
		// scene loads.
		StopCoroutine("LoadSceneAds");
		StartCoroutine("LoadSceneAds");
	}
	IEnumerator LoadSceneAds(){

		//シーン読み込みで数フレーム遅らせる
		yield return new WaitForSeconds(0.5f);
		
		//広告表示が有効かで判定
		if(AdsManager.instance.AdsViewFlg == false){
			
			Instance.InitadsView(false,false,false,false);
			
		}else{
			
			switch (Application.loadedLevelName) {
			case "SceneTop":
				InitadsView(true,false,true,AdsIconDisplaySizeViewFlg);
				break;
			case "ScenePlay":

				// The adsDontView call that follows passes false to every banner and the icon, so
				// this scene ends with everything hidden.
				InitadsView(true,false,false,AdsIconDisplaySizeViewFlg);
				adsDontView ();
				break;
			case "SceneResults":
				InitadsView(true,false,false,AdsIconDisplaySizeViewFlg);
				break;


				
			// Scenes not listed keep whatever ads were already showing.
			default:
				
				break;
			}
			
		}
		
	}


	public void InitadsView(bool mBanner_1,bool mBanner_2,bool mBanner_3,bool mIcon_1){

		Banner_1 = mBanner_1;  //バナー1上部表示
		Banner_2 = mBanner_2;  //バナー2上部表示
		Banner_3 = mBanner_3;  //バナー3下部表示
		Icon_1 = mIcon_1;   //おすすめアイコン

		adsView ();

	}

	public void adsView()
	{
		//リロードでも実行
		try {


			// The calls are wrapped because AdsManager.instance may be null; the exception is
			// logged and the remaining calls in the block are skipped.
			AdsManager.instance.NendAdNative_View (Icon_1); //Nend icon

			AdsManager.instance.ctrlShowBanner(1, Banner_1);  //バナー1上部表示
			AdsManager.instance.ctrlShowBanner(2, Banner_2);  //バナー2上部表示
			AdsManager.instance.ctrlShowBanner(3, Banner_3);  //バナー3下部表示
		

		}catch (NullReferenceException e){
			Debug.Log ("ERROR NullReferenceException >> " + e);
		}
	}

	public void adsDontView()
	{
		//リロードでも実行
		try {
			AdsManager.instance.NendAdNative_View (false);//Nend icon
			
			AdsManager.instance.ctrlShowBanner(1, false);//バナー1上部表示
			AdsManager.instance.ctrlShowBanner(2, false);//バナー2上部表示
			AdsManager.instance.ctrlShowBanner(3, false);//バナー3下部表示
			
		}catch (NullReferenceException e){
			Debug.Log ("ERROR NullReferenceException >> " + e);
		}
	
	}
	
	//---- 戻る時の再表示の為 　ここより戻る時イベント確認。
	void OnApplicationPause(bool pauseStatus)
	{
		if(!ApplicationPauseAdView){
			return;
		}

		if(pauseStatus == true){
			
			ApplicationPauseFLg = true;

		}else{

			try{
				// Resuming after a pause re-shows an interstitial through ctrlShowInters(false).
				// If ShowIntersView was set by a Zucks show, that one resume is skipped and the
				// flag is cleared.
				if(ApplicationPauseFLg == true && ShowIntersView == false){
					
					ApplicationPauseFLg = false;
					AdsManager.instance.ctrlShowInters (false);
				}else{

					ApplicationPauseFLg = false;
					ShowIntersView = false;
				}

			}catch (NullReferenceException e){

				Debug.Log ("ERROR NullReferenceException >> " + e);
			}


		}

	}
}
