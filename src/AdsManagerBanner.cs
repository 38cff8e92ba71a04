using UnityEngine;
using System.Collections;

/*
 * @file AdsManagerBanner.cs
 * @brief バナー広告プログラムの制御
 */
public class AdsManagerBanner : MonoBehaviour {

	// Adsクラスのデータ
	public AdsDataClass.AdsDataBanner C_AdsDataBanner = new AdsDataClass.AdsDataBanner();

	// 一時保存用オブジェクト
	private GameObject goTmp;

	/*
	 * @function Awake
	 * @brief シーン切り替え時に破棄されないようにする
	 * @pramas なし
	 * @return なし
	 */
	void Awake() {
		// Keeps this manager alive across scene loads, so the per-round display counts and the
		// switching carry over between scenes.
		DontDestroyOnLoad (this);
	}

	/*
	 * @function AwakeBanner
	 * @brief バナー広告の各IDをセットし初期化する
	 * @pramas なし
	 * @return なし
	 */
	public void AwakeBanner() {

		//-----Android用の各IDをセット-----//
		// Android IDs are copied into the active fields. Every later check and SDK call reads only
		// the active fields.
		C_AdsDataBanner.NendApiKey = C_AdsDataBanner.NendApiKey_Android;
		C_AdsDataBanner.NendSpotId = C_AdsDataBanner.NendSpotId_Android;
		C_AdsDataBanner.ZucksMediaID = C_AdsDataBanner.ZucksMediaID_Android;

		//-----Nend有効化判定-----//
		if (C_AdsDataBanner.goNend != null && C_AdsDataBanner.NendApiKey != null && C_AdsDataBanner.NendApiKey != string.Empty && C_AdsDataBanner.NendSpotId != 0) {

			// A network is enabled only when its prefab is assigned and its IDs are set (the spot
			// ID is a number here, so 0 means unset). Otherwise its rate is set to 0, so the
			// weighted draw in setDispersion never lands on it.
			NendPrepara ();

		} else {

			C_AdsDataBanner.bPreparaNend = false;
			C_AdsDataBanner.bUseNend = false;
			C_AdsDataBanner.iRateNend = 0;

		}

		//-----Zucks有効化判定-----//
		if (C_AdsDataBanner.goZucks != null && C_AdsDataBanner.ZucksMediaID != null && C_AdsDataBanner.ZucksMediaID != string.Empty) {

			ZucksPrepara ();

		} else {

			C_AdsDataBanner.bPreparaZucks = false;
			C_AdsDataBanner.bUseZucks = false;
			C_AdsDataBanner.iRateZucks = 0;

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

		// bPreparaNend records that the prefab and IDs passed and a copy was made; bUseNend that
		// the copy carries a banner that can be shown.
		C_AdsDataBanner.bPreparaNend = true;

		// The component is looked up on the clone, not on the prefab.
		goTmp = Instantiate (C_AdsDataBanner.goNend);
		goTmp.name = "NendAdBanner";
		C_AdsDataBanner.gcNend = goTmp.GetComponent<NendUnityPlugin.AD.NendAdBanner> ();
		goTmp = null;

		if (C_AdsDataBanner.gcNend == null) {

			C_AdsDataBanner.bUseNend = false;
			C_AdsDataBanner.iRateNend = 0;

		} else {

			// Loaded once here; setDispersion only shows and hides it.
			C_AdsDataBanner.gcNend.Load (C_AdsDataBanner.NendApiKey, C_AdsDataBanner.NendSpotId);

			C_AdsDataBanner.bUseNend = true;

		}

	}

	/*
	 * @function ZucksPrepara
	 * @brief Zucks の設定
	 * @param なし
	 * @return なし
	 */
	void ZucksPrepara() {

		C_AdsDataBanner.bPreparaZucks = true;

		// As in AdsManagerInters, MediaId is written on the prefab's component before cloning, and
		// gcZucks is then replaced by the clone's component, which carries the same MediaId.
		C_AdsDataBanner.gcZucks = C_AdsDataBanner.goZucks.GetComponent<ZucksAdStartShowRelativeBanner> ();
		C_AdsDataBanner.gcZucks.MediaId = C_AdsDataBanner.ZucksMediaID;
		goTmp = Instantiate (C_AdsDataBanner.goZucks);
		goTmp.name = "ZucksAdBanner";
		C_AdsDataBanner.gcZucks = goTmp.GetComponent<ZucksAdStartShowRelativeBanner> ();
		goTmp = null;

		if (C_AdsDataBanner.gcZucks == null) {

			C_AdsDataBanner.bUseZucks = false;
			C_AdsDataBanner.iRateZucks = 0;

		} else {

			C_AdsDataBanner.bUseZucks = true;

		}

	}

	/*
	 * @function setDispersion
	 * @brief バナー広告の表示指示(表示中は fSwitchTime 秒ごとに再抽選)
	 * @param なし
	 * @return なし
	 */
	public void setDispersion() {

		if (!C_AdsDataBanner.bUseNend && !C_AdsDataBanner.bUseZucks)
			return;

		// A call while shown draws at once and restarts the switching period.
		StopCoroutine ("scSwitchBanner");

		setShow (drawAdn ());

		// A switch time of 0 or less keeps the drawn banner until setHide.
		if (0f < C_AdsDataBanner.fSwitchTime)
			StartCoroutine ("scSwitchBanner");

	}

	/*
	 * @function scSwitchBanner
	 * @brief 表示中のバナーを fSwitchTime 秒ごとに再抽選する
	 * @param なし
	 * @return なし
	 */
	IEnumerator scSwitchBanner() {

		while (true) {

			// fSwitchTime is read each period, so a new remote value takes effect from the next
			// switch.
			yield return new WaitForSeconds (C_AdsDataBanner.fSwitchTime);

			setShow (drawAdn ());

		}

	}

	/*
	 * @function drawAdn
	 * @brief 表示するネットワークを比率で抽選する
	 * @param なし
	 * @return ネットワークの名称(Nend, Zucks)、なければ null
	 */
	string drawAdn() {

		string strShowAd = null;

		// Draw without replacement, as in AdsManagerInters: each network gets as many slots per
		// round as its rate. With rates Nend 2, Zucks 1, a round shows Nend twice and Zucks once
		// in a random order.
		int iRateSum = C_AdsDataBanner.iRateNend + C_AdsDataBanner.iRateZucks;
		int iDispNumSum = C_AdsDataBanner.iDispNumNend + C_AdsDataBanner.iDispNumZucks;
		int iCountRate = iRateSum - iDispNumSum;

		// Once every slot is used, or all rates are 0, the counters reset and a new round starts.
		if (iCountRate <= 0) {
			C_AdsDataBanner.iDispNumNend = 0;
			C_AdsDataBanner.iDispNumZucks = 0;

			iCountRate = iRateSum;
		}

		// The int overload excludes the maximum, so the draw is 1..iCountRate.
		int iDispNum = UnityEngine.Random.Range (1, iCountRate + 1);

		// The bands run Nend, then Zucks up to iCountRate.
		if (iDispNum <= (C_AdsDataBanner.iRateNend - C_AdsDataBanner.iDispNumNend)) {

			strShowAd = "Nend";

			C_AdsDataBanner.iDispNumNend += 1;

		} else if (iDispNum <= iCountRate) {

			strShowAd = "Zucks";

			C_AdsDataBanner.iDispNumZucks += 1;

		//-----誤動作防止-----//
		} else if (C_AdsDataBanner.bUseNend) {

			// Reached only when the draw fits no band, for example when all rates are 0. The
			// first enabled network, in the order Nend, Zucks, is used.
			strShowAd = "Nend";

			C_AdsDataBanner.iDispNumNend += 1;

		} else if (C_AdsDataBanner.bUseZucks) {

			strShowAd = "Zucks";

			C_AdsDataBanner.iDispNumZucks += 1;

		}

		return strShowAd;

	}

	/*
	 * @function setShow
	 * @brief 指定ネットワークのバナーを表示し、もう一方を非表示にする
	 * @param strAdn: ネットワークの名称(Nend, Zucks)
	 * @return なし
	 */
	void setShow(string strAdn) {

		// A network disabled after the draw is not shown; the other one stays as it is.
		if (strAdn == "Nend" && C_AdsDataBanner.bUseNend) {

			hideZucks ();

			C_AdsDataBanner.gcNend.Show (C_AdsDataBanner.E_AdsPosH.ToString (), getMargin ());

		} else if (strAdn == "Zucks" && C_AdsDataBanner.bUseZucks) {

			hideNend ();

			C_AdsDataBanner.gcZucks.Position = C_AdsDataBanner.E_AdsPosH.ToString ();
			C_AdsDataBanner.gcZucks.Margin = getMargin ();
			C_AdsDataBanner.gcZucks.Show ();

		} else {

			return;

		}

		// strPrevAdn is the network shown before the current one.
		if (C_AdsDataBanner.strNowAdn != null)
			C_AdsDataBanner.strPrevAdn = C_AdsDataBanner.strNowAdn;
		C_AdsDataBanner.strNowAdn = strAdn;

	}

	/*
	 * @function getMargin
	 * @brief 表示位置側の余白を返す
	 * @param なし
	 * @return TOP なら iMarginTop、BOTTOM なら iMarginBottom
	 */
	int getMargin() {

		if (C_AdsDataBanner.E_AdsPosH == AdsDataClass.enumAdsPosH.TOP)
			return C_AdsDataBanner.iMarginTop;

		return C_AdsDataBanner.iMarginBottom;

	}

	/*
	 * @function setHide
	 * @brief バナー広告の非表示指示(再抽選も止める)
	 * @param なし
	 * @return なし
	 */
	public void setHide() {

		StopCoroutine ("scSwitchBanner");

		hideNend ();
		hideZucks ();

		// Nothing is shown now; the last shown network moves to strPrevAdn.
		if (C_AdsDataBanner.strNowAdn != null) {
			C_AdsDataBanner.strPrevAdn = C_AdsDataBanner.strNowAdn;
			C_AdsDataBanner.strNowAdn = null;
		}

	}

	/*
	 * @function hideNend
	 * @brief Nend のバナーを非表示にする
	 * @param なし
	 * @return なし
	 */
	void hideNend() {

		if (C_AdsDataBanner.bUseNend && C_AdsDataBanner.gcNend != null)
			C_AdsDataBanner.gcNend.Hide ();

	}

	/*
	 * @function hideZucks
	 * @brief Zucks のバナーを非表示にする
	 * @param なし
	 * @return なし
	 */
	void hideZucks() {

		if (C_AdsDataBanner.bUseZucks && C_AdsDataBanner.gcZucks != null)
			C_AdsDataBanner.gcZucks.Hide ();

	}
}
