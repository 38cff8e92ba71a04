/*
 * Chooses and shows full-screen interstitial ads from three networks: Nend, i-mobile and Zucks.
 * AwakeInters must run before any show request. It copies the Android IDs into the active ID
 * fields, prepares each network whose prefab and IDs are present, and disables any other network
 * by zeroing its rate. setDispersion applies a frequency counter and then picks a network by a
 * weighted draw without replacement over the rates. setShow and scSetShow wait the interval and
 * call the chosen network's show. All counters, flags and rates live in C_AdsDataInters.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System;
using System.Collections.Generic;

/*
 * @file AdsManagerInters.cs
 * @brief 全面広告プログラムの制御
 */
public class AdsManagerInters : MonoBehaviour {

	// Adsクラスのデータ
	public AdsDataClass.AdsDataInters C_AdsDataInters = new AdsDataClass.AdsDataInters();

	// 一時保存用オブジェクト
	private GameObject goTmp;

	/*
	 * @function Awake
	 * @brief シーン切り替え時に破棄されないようにする
	 * @pramas なし
	 * @return なし
	 */
	void Awake() {
		// Keeps the object across scene loads, so the frequency counter, per-cycle show counts and
		// prepared ad components survive scene changes.
		DontDestroyOnLoad (this);
	}

	/*
	 * @function AwakeInters
	 * @brief 全面広告の各IDをセットし初期化する
	 * @pramas なし
	 * @return なし
	 */
	public void AwakeInters() {

		//-----Android用の各IDをセット-----//
		C_AdsDataInters.NendApiKey = C_AdsDataInters.NendApiKey_Android;
		// The *_Android values are copied unconditionally, so the checks below and every later
		// show call use the Android IDs.
		C_AdsDataInters.NendSpotId = C_AdsDataInters.NendSpotId_Android;
		C_AdsDataInters.ZucksMediaID = C_AdsDataInters.ZucksMediaID_Android;
		C_AdsDataInters.ImMediaId = C_AdsDataInters.ImMediaId_Android;
		C_AdsDataInters.ImSpotId = C_AdsDataInters.ImSpotId_Android;

		//-----Nedn有効化判定-----//
		if (C_AdsDataInters.goNend != null && C_AdsDataInters.NendApiKey != null && C_AdsDataInters.NendApiKey != string.Empty && C_AdsDataInters.NendSpotId != null && C_AdsDataInters.NendSpotId != string.Empty) {
			
			// Nend needs an assigned prefab plus a non-empty key and spot ID; otherwise its rate
			// becomes 0 so it gets no share of setDispersion's draw.
			NendPrepara ();

		} else {
			
			C_AdsDataInters.bUseNend = false;
			C_AdsDataInters.iRateNend = 0;
			
		}

		//-----Zucks有効化判定-----//
		if (C_AdsDataInters.goZucks != null && C_AdsDataInters.ZucksMediaID != null && C_AdsDataInters.ZucksMediaID != string.Empty) {
			
			// Zucks needs a prefab and a non-empty media ID; i-mobile below needs no prefab
			// because it is driven through static plugin calls.
			ZucksPrepara ();
			
		} else {
			
			C_AdsDataInters.bUseZucks = false;
			C_AdsDataInters.iRateZucks = 0;
			
		}

		//-----Im有効化判定-----//
		if (C_AdsDataInters.ImPublisherId != null && C_AdsDataInters.ImPublisherId != string.Empty && C_AdsDataInters.ImMediaId != null && C_AdsDataInters.ImMediaId != string.Empty && C_AdsDataInters.ImSpotId != null && C_AdsDataInters.ImSpotId != string.Empty) {
			
			ImPrepara ();

		} else {
			
			C_AdsDataInters.bUseIm = false;
			C_AdsDataInters.iRateIm = 0;
			
		}

		//-----一時オブジェクト解放-----//
		goTmp = null;

	}
	
	/*
	 * @function NendPrepara
	 * @brief Nend の設定
	 * @param なし
	 * @return なし
	 */
	void NendPrepara() {

		goTmp = Instantiate (C_AdsDataInters.goNend);
		goTmp.name = "NendAdInterstitial";
		C_AdsDataInters.gcNend = goTmp.GetComponent<NendUnityPlugin.AD.NendAdInterstitial> ();
		goTmp = null;
		
		if (C_AdsDataInters.gcNend == null) {
			
			C_AdsDataInters.bUseNend = false;
			C_AdsDataInters.iRateNend = 0;
			
		} else {
			
			// The handlers attach to the plugin's static Instance rather than to gcNend, and they
			// are attached before Load starts.
			NendUnityPlugin.AD.NendAdInterstitial.Instance.AdLoaded += new EventHandler<NendUnityPlugin.AD.NendAdInterstitialLoadEventArgs> (OnFinishLoadInterstitialAdNend);
			NendUnityPlugin.AD.NendAdInterstitial.Instance.AdShown += new EventHandler<NendUnityPlugin.AD.NendAdInterstitialShowEventArgs> (OnShowInterstitialAdNend);
			NendUnityPlugin.AD.NendAdInterstitial.Instance.AdClicked += new EventHandler<NendUnityPlugin.AD.NendAdInterstitialClickEventArgs> (OnClickInterstitialAdNend);
			// The ad is loaded here, so a later Show in scSetShow only displays it.
			C_AdsDataInters.gcNend.Load (C_AdsDataInters.NendApiKey, C_AdsDataInters.NendSpotId);
			
			C_AdsDataInters.bUseNend = true;
		}

	}

	/*
	 * @function ZucksPrepara
	 * @brief Zucks の設定
	 * @param なし
	 * @return なし
	 */
	void ZucksPrepara() {

		C_AdsDataInters.gcZucks = C_AdsDataInters.goZucks.GetComponent<ZucksAdStartShowInterstitial> ();
		// MediaId is set on the prefab's component, and gcZucks is then repointed to the clone;
		// scSetShow passes the clone's MediaId when showing.
		C_AdsDataInters.gcZucks.MediaId = C_AdsDataInters.ZucksMediaID;
		goTmp = Instantiate (C_AdsDataInters.goZucks);
		goTmp.name = "ZucksAdInters";
		C_AdsDataInters.gcZucks = goTmp.GetComponent<ZucksAdStartShowInterstitial> ();
		goTmp = null;
		
		if (C_AdsDataInters.gcZucks == null) {
			
			C_AdsDataInters.bUseZucks = false;
			C_AdsDataInters.iRateZucks = 0;
			
		} else {
			
			C_AdsDataInters.bUseZucks = true;

		}
	}

	/*
	 * @function ImPrepara
	 * @brief i-mobile の設定
	 * @param なし
	 * @return なし
	 */
	void ImPrepara() {
		
		// Registers the full-screen spot and starts it; bUseIm is set without any result check.
		IMobileSdkAdsUnityPlugin.registerFullScreen (C_AdsDataInters.ImPublisherId, C_AdsDataInters.ImMediaId, C_AdsDataInters.ImSpotId);
		IMobileSdkAdsUnityPlugin.start (C_AdsDataInters.ImSpotId);
		
		C_AdsDataInters.bUseIm = true;

	}
	
	/*
	 * @function SetDispersion
	 * @brief 全面広告の表示指示
	 * @param bFrequency	デフォルトの頻度を使用
	 * @param fInterval	   インターバル
	 * @return なし
	 */
	public void setDispersion(bool bFrequency = true, float fInterval = 9999f) {
		
		// Returns while a show is pending, so calls made during the delay are dropped, and also
		// returns when no network is enabled.
		if (C_AdsDataInters.bOnDisp || (!C_AdsDataInters.bUseNend && !C_AdsDataInters.bUseZucks && !C_AdsDataInters.bUseIm))
			return;
		
		C_AdsDataInters.bOnDisp = true;
		
		if (bFrequency) {

			C_AdsDataInters.iCountFrequency++;
			// With iFrequency 3, the first two calls return and the third resets the count and
			// shows; with iFrequency 1 or less, every call shows.
			if (C_AdsDataInters.iCountFrequency < C_AdsDataInters.iFrequency) {
				
				C_AdsDataInters.bOnDisp = false;
				
				return;
				
			}
			C_AdsDataInters.iCountFrequency = 0;
		}
		
		// 9999 is the default marker that means "use the configured fInterval"; any other value,
		// including 0, is used as given.
		if (fInterval == 9999f)
			fInterval = C_AdsDataInters.fInterval;
		
		string strShowAd = null;
		
		int iRateSum = C_AdsDataInters.iRateNend + C_AdsDataInters.iRateZucks + C_AdsDataInters.iRateIm;
		int iDispNumSum = C_AdsDataInters.iDispNumNend + C_AdsDataInters.iDispNumZucks + C_AdsDataInters.iDispNumIm;
		// iCountRate is the number of shows left in the current cycle. Example: Nend 3, i-mobile
		// 2, Zucks 1 gives a sum of 6, and after one Nend show 5 remain.
		int iCountRate = iRateSum - iDispNumSum;
		
		// When the cycle is used up, the counts reset and a new cycle starts at the full rate sum.
		if (iCountRate <= 0) {
			C_AdsDataInters.iDispNumNend = 0;
			C_AdsDataInters.iDispNumZucks = 0;
			C_AdsDataInters.iDispNumIm = 0;
			
			iCountRate = iRateSum;
		}
		
		// The integer Range excludes the upper bound, so the draw is 1..iCountRate.
		int iDispNum = UnityEngine.Random.Range (1, iCountRate + 1);
		
		// Bands are ordered Nend, i-mobile, Zucks, each sized by its remaining shows. With 3/2/1
		// and nothing shown: 1–3 Nend, 4–5 i-mobile, 6 Zucks. After one Nend show: 1–2 Nend, 3–4
		// i-mobile, 5 Zucks.
		if (iDispNum <= (C_AdsDataInters.iRateNend - C_AdsDataInters.iDispNumNend)) {

			strShowAd = "Nend";

			C_AdsDataInters.iDispNumNend += 1;

		} else if (iDispNum <= (C_AdsDataInters.iRateNend + C_AdsDataInters.iRateIm - (C_AdsDataInters.iDispNumNend + C_AdsDataInters.iDispNumIm))) {

			strShowAd = "imobile";

			C_AdsDataInters.iDispNumIm += 1;

		} else if (iDispNum <= iCountRate) {

			strShowAd = "Zucks";

			C_AdsDataInters.iDispNumZucks += 1;
			
		//-----誤動作防止-----//
		} else if (C_AdsDataInters.bUseNend) {
			
			strShowAd = "Nend";
			
			C_AdsDataInters.iDispNumNend += 1;
			
		} else if (C_AdsDataInters.bUseIm) {

			strShowAd = "imobile";

			C_AdsDataInters.iDispNumIm += 1;

		} else if (C_AdsDataInters.bUseZucks) {

			strShowAd = "Zucks";

			C_AdsDataInters.iDispNumZucks += 1;

		}
		
		if (strShowAd != null) {
			// bOnDisp stays true until scSetShow's delay ends.
			setShow(strShowAd, fInterval);
		} else {
			C_AdsDataInters.bOnDisp = false;
		}
	}
	

	/*
	 * @function setShow
	 * @brief 指定広告の出力指示
	 * @param strAdn: ニフティの名称(Nend, imobile, Zucks)
	 * @param fInterval: 全面広告の表示開始遅延間隔
	 * @return Nothing
	 */
	
	public void setShow(string strAdn, float fInterval) {
		
		// Only these three names start the coroutine; any other name does nothing.
		if (strAdn == "Nend" || strAdn == "Zucks" || strAdn == "imobile")
			StartCoroutine(scSetShow(strAdn, fInterval));
	}

	/*
	 * @function scSetShow
	 * @brief 指定広告の出力指示
	 * @param strAdn: ニフティの名称(Nend, imobile, Zucks)
	 * @param fInterval: 全面広告の表示開始遅延間隔
	 * @return Nothing
	 */
	IEnumerator scSetShow(string strAdn, float fInterVal) {

		yield return new WaitForSeconds(fInterVal);
		// The flag is cleared before showing, so the setDispersion fallbacks below can pass its
		// guard.
		C_AdsDataInters.bOnDisp = false;
		
		switch (strAdn) {
			
		//-----Nend-----//
		case "Nend" :
			
			if (C_AdsDataInters.bUseNend) {
				
				NendUnityPlugin.AD.NendAdInterstitial.Instance.Show (C_AdsDataInters.NendSpotId);
				
			} else {
				
				// If the chosen network is disabled, a new draw runs at once, skipping the
				// frequency count and with no delay.
				setDispersion (false, 0);
			}
			
			break;

		//-----i-mobile-----//
		case "imobile" :
			
			if (C_AdsDataInters.bUseIm) {
				
				IMobileSdkAdsUnityPlugin.show (C_AdsDataInters.ImSpotId);
				
			} else {
				
				setDispersion (false, 0);
			}
			
			break;

		case "Zucks":

			if (C_AdsDataInters.bUseZucks) {

				// Marks the Zucks show so AdsViewSeting's resume handler does not re-show an
				// interstitial when the app returns from it.
				AdsViewSeting.Instance.ShowIntersView = true;

				C_AdsDataInters.gcZucks.ShowInterstitial(C_AdsDataInters.gcZucks.MediaId,null);

			} else {

				setDispersion (false, 0);

			}
			
			break;

		}
	}
	#region [nend]

	/// <summary>
	/// Handlers attached in NendPrepara to the Nend plugin's loaded, clicked and shown events;
	/// their bodies are empty.
	/// </summary>
	public void OnFinishLoadInterstitialAdNend (object sender,NendUnityPlugin.AD.NendAdInterstitialLoadEventArgs args)
	{

	}
	public void OnClickInterstitialAdNend (object sender,NendUnityPlugin.AD.NendAdInterstitialClickEventArgs args)
	{

	}
	public void OnShowInterstitialAdNend (object sender,NendUnityPlugin.AD.NendAdInterstitialShowEventArgs args)
	{

	}
	#endregion
}
