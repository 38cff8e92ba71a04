/*
 * Loads ad settings from a server with a version check. It fetches a version number from URL+Ver
 * and compares it with the version cached in PlayerPrefs. It then reads the settings JSON either
 * from a copy in temporaryCachePath or from URL+Setting, storing the downloaded file and version.
 * Entries of the JSON array update banner switch times and rates and the interstitial frequency,
 * interval and rates in AdsManager. AdAwake is then called; failed downloads also end in AdAwake,
 * running on the existing values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;

/*
 * @file AdsWWW.cs
 * @brief WWW通信の処理
 */
public class WWWAdsData{
	/// <summary>
	/// LitJson fills these fields by matching JSON keys; the parsing loop reads only adType,
	/// number, switchTime, rateNend, rateZucks, rateIm, frequency and interval.
	/// </summary>
	public	string	adType;
	public	int		number;
	public	double	switchTime;
	public	int		rateNend;
	public	int		rateZucks;
	public	int		rateUnity;
	public	int		rateIm;
	public	int		rateAP;
	public	int		frequency;
	public	double	interval;
	public	string	wallAdn;
}

public class AdsWWW : MonoBehaviour {

	public bool bDebugLog = false;

	/// <summary>
	/// Waits until done or until fTimeOut seconds of Time.time pass. The request is not cancelled,
	/// so callers check isDone and error before reading text.
	/// </summary>
	IEnumerator ResponceCheckForTimeOutWWW (WWW www, float fTimeOut){
		
		// Time.time stops while Time.timeScale is 0, so the timeout only counts scaled game time.
		float fRequestTime = Time.time;
		while(!www.isDone) {
			if(Time.time - fRequestTime < fTimeOut) {
				yield return null;
			}else{
				break;
			}
		}
		
		yield return null;
		
	}

	/*
	 * @function WWWConnectStart
	 * @brief WWWの通信を行う
	 * @pramas Nothing
	*  @return Nothing
	*/
	public void WWWConnectStart(){
		
		if(bDebugLog){

			Debug.Log ("WWWConnectStart");
			
			// Deleting the cached versions makes iFileVer 0, so any server version of 1 or more
			// forces a fresh download.
			PlayerPrefs.DeleteKey("AdsVer_AndroidDev");
			PlayerPrefs.DeleteKey("AdsVer_iOSDev");
			PlayerPrefs.DeleteKey("AdsVer_AndroidPub");
			PlayerPrefs.DeleteKey("AdsVer_iOSPub");
		
		}
		
		StartCoroutine("scWWWConnectStart");

	}

	IEnumerator scWWWConnectStart () {

		string strAdsParse = null;

		//配列の再確保
		List<WWWAdsData> adsList = new List<WWWAdsData> ();
		
		if(bDebugLog){
			

			Debug.Log("Ver ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);
			
		}
		
		//コネクト
		WWW wwwVer =  new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);
		
		//PlayerPrefによるバージョンの確認
		int iFileVer = 0;
		if(AdsManager.instance.C_AdsWWWInfo.bModeDev){

			// Only the Android keys are read; the iOS keys are only deleted in debug mode.
			iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidDev", 0);

		}else{

			iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidPub", 0);

		}

		if(bDebugLog){
			Debug.Log("iFileVer => " + iFileVer);
		}
		
		bool bChkLocal = false;   //ローカル読み込み状況確認
		bool bFileLoad = false;   //ファイル読み込み(サーバーorローカル)
		
		//VerServerから取得できない場合
		yield return StartCoroutine(ResponceCheckForTimeOutWWW(wwwVer, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
		
		int iServerVer = 0;
		// An unfinished request, or a missing or non-integer version, counts as failure. With no
		// cached version, AdAwake runs on the current values.
		if (!wwwVer.isDone || wwwVer.error != null || !int.TryParse(wwwVer.text, out iServerVer)) {
			
			if(bDebugLog){
				Debug.Log("Ver Connect Failded");
			}
			
			if(iFileVer == 0){

				AdsManager.instance.AdAwake ();
				yield break;
				
			}
			
			bChkLocal = true;
			
		}else{
			
			if(bDebugLog){
				Debug.Log("Ver Connect Success");
			}
			
			// Server 5 with cached 5 uses the local copy; server 6 downloads again. A version
			// request that fails with a cached version also goes to the local copy.
			if (iServerVer <= iFileVer) {
				if(bDebugLog){
					Debug.Log("Local Success Start");
				}
				
				bChkLocal = true;
			}
			
		}
		
		WWW www;
		if(bChkLocal){
			
			if(bDebugLog){

				Debug.Log("Local FilePath => file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);
			
			}
			
			//ローカルのキャッシュURL＋FileNameで指定
			www = new WWW ("file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);
			yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
			
			// A failed local read leaves bFileLoad false, so the code falls through to the server
			// download.
			if (www.error != null) {
				
				if(bDebugLog){
					Debug.Log("Local Connect Failed");
				}
				
				//ファイルなし
				bFileLoad = false;
				
			}else{
				
				if(bDebugLog){
					
					Debug.Log("Local Connect Success");
				}
				
				bFileLoad = true;
				strAdsParse = www.text;
				
				if(bDebugLog){
					Debug.Log(strAdsParse);
				}
				
			}
		}
		
		//ローカルにデータがない場合は、サーバーから読み込む
		if(!bFileLoad){
			
			if(bDebugLog){
				
				Debug.Log("Json ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);
			
			}
			
			www = new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);
			yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
			
			if (!www.isDone || www.error != null) {

				if(bDebugLog){
					
					Debug.Log("Json Connect Failed");
				
				}
				
				// The download failed or timed out, so AdAwake runs on the current values.
				AdsManager.instance.AdAwake ();
				yield break;
				
			}else{
				
				if(bDebugLog){Debug.Log("Json Connect Success");}
				
				//バイナリ処理
				System.IO.File.WriteAllBytes(Application.temporaryCachePath + "/" + System.IO.Path.GetFileName(www.url), www.bytes);
				
				strAdsParse = www.text;
				
				if(bDebugLog){Debug.Log(strAdsParse);}
				
				if(AdsManager.instance.C_AdsWWWInfo.bModeDev){

					//Verファイルを保存
					PlayerPrefs.SetInt("AdsVer_AndroidDev", iServerVer);

				}else{

					//Verファイルを保存
					PlayerPrefs.SetInt("AdsVer_AndroidPub", iServerVer);

				}
				
				PlayerPrefs.Save();
				
			}
			
		}


		// The text must be a JSON array of objects.
		WWWAdsData[] json_data = JsonMapper.ToObject<WWWAdsData[]> (strAdsParse);

		adsList.AddRange (json_data);

		int iNum = 0; 
		for (int i = 0; i < adsList.Count; i++) {
			
			WWWAdsData C_adsData = adsList[i];
			switch (C_adsData.adType) {
			
			case "banner":
				
				iNum = C_adsData.number;
				// Banner numbers are 1-based; number 2 writes to index 1, and numbers outside
				// 1..iBannerNumInspector are ignored.
				if (iNum >= 1 && iNum <= AdsManager.instance.iBannerNumInspector) {
					
					AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.fSwitchTime = (float)C_adsData.switchTime;
					AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.iRateNend = C_adsData.rateNend;
					AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.iRateZucks = C_adsData.rateZucks;
					
				}
				
				break;
				
			case "inters":
				
				// Every "inters" entry overwrites these values, so with duplicates the last one
				// wins.
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency = C_adsData.frequency;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.fInterval = (float)C_adsData.interval;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateNend = C_adsData.rateNend;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateZucks = C_adsData.rateZucks;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateIm = C_adsData.rateIm;
				
				break;
				
			default:

				break;
			}
		}

		// Runs after all values are written, so initialization sees the new rates.
		AdsManager.instance.AdAwake ();

	

	}	


}
