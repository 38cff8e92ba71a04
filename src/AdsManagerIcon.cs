using UnityEngine;
using System.Collections;

/*
 * @file AdsManagerIcon.cs
 * @brief アイコン広告プログラムの制御
 */
public class AdsManagerIcon : MonoBehaviour {

	// Adsクラスのデータ
	public AdsDataClass.AdsDataIcon C_AdsDataIcon = new AdsDataClass.AdsDataIcon();

	// 一時保存用オブジェクト
	private GameObject goTmp;

	/*
	 * @function Awake
	 * @brief シーン切り替え時に破棄されないようにする
	 * @pramas なし
	 * @return なし
	 */
	void Awake() {
		// Keeps this manager alive across scene loads, so shown icons keep refreshing between
		// scenes.
		DontDestroyOnLoad (this);
	}

	/*
	 * @function AwakeIcon
	 * @brief アイコン広告の各IDをセットし初期化する
	 * @pramas なし
	 * @return なし
	 */
	public void AwakeIcon() {

		//-----Android用の各IDをセット-----//
		// Android IDs are copied into the active fields. Every later check and SDK call reads only
		// the active fields.
		C_AdsDataIcon.NendApiKey = C_AdsDataIcon.NendApiKey_Android;
		C_AdsDataIcon.NendSpotId = C_AdsDataIcon.NendSpotId_Android;

		//-----Nend有効化判定-----//
		if (C_AdsDataIcon.goNend != null && C_AdsDataIcon.NendApiKey != null && C_AdsDataIcon.NendApiKey != string.Empty && C_AdsDataIcon.NendSpotId != 0) {

			// Enabled only when the prefab is assigned and the IDs are set (the spot ID is a
			// number here, so 0 means unset). Icons have only Nend, so there is no rate to clear.
			NendPrepara ();

		} else {

			C_AdsDataIcon.bUseNend = false;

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

		// The component is looked up on the clone, not on the prefab.
		goTmp = Instantiate (C_AdsDataIcon.goNend);
		goTmp.name = "NendAdIcon";
		C_AdsDataIcon.gcNend = goTmp.GetComponent<NendUnityPlugin.AD.NendAdIcon> ();
		goTmp = null;

		if (C_AdsDataIcon.gcNend == null) {

			C_AdsDataIcon.bUseNend = false;

		} else {

			// Loaded once here; setDispersion only shows and hides the icons.
			C_AdsDataIcon.gcNend.Load (C_AdsDataIcon.NendApiKey, C_AdsDataIcon.NendSpotId);

			C_AdsDataIcon.bUseNend = true;

		}

	}

	/*
	 * @function setDispersion
	 * @brief アイコン広告の表示指示(表示中は fSwitchTime 秒ごとに更新)
	 * @param なし
	 * @return なし
	 */
	public void setDispersion() {

		if (!C_AdsDataIcon.bUseNend)
			return;

		// A call while shown refreshes at once and restarts the refresh period.
		StopCoroutine ("scRefreshIcon");

		setShow ();

		// A switch time of 0 or less keeps the icons until setHide.
		if (0f < C_AdsDataIcon.fSwitchTime)
			StartCoroutine ("scRefreshIcon");

	}

	/*
	 * @function scRefreshIcon
	 * @brief 表示中のアイコンを fSwitchTime 秒ごとに更新する
	 * @param なし
	 * @return なし
	 */
	IEnumerator scRefreshIcon() {

		while (true) {

			yield return new WaitForSeconds (C_AdsDataIcon.fSwitchTime);

			setShow ();

		}

	}

	/*
	 * @function setShow
	 * @brief Nend のアイコンを表示する
	 * @param なし
	 * @return なし
	 */
	void setShow() {

		// The margin on the anchored side is used; a centred row has no side margin.
		int iMarginH = (C_AdsDataIcon.E_AdsPosH == AdsDataClass.enumAdsPosH.TOP) ? C_AdsDataIcon.iMarginTop : C_AdsDataIcon.iMarginBottom;
		int iMarginW = 0;
		if (C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.LEFT)
			iMarginW = C_AdsDataIcon.iMarginLeft;
		else if (C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT)
			iMarginW = C_AdsDataIcon.iMarginRight;

		C_AdsDataIcon.gcNend.Show (C_AdsDataIcon.iIconNum, C_AdsDataIcon.iIconSize, C_AdsDataIcon.E_AdsPosH.ToString (), C_AdsDataIcon.E_AdsPosW.ToString (), iMarginH, iMarginW);

		if (C_AdsDataIcon.strNowAdn != null)
			C_AdsDataIcon.strPrevAdn = C_AdsDataIcon.strNowAdn;
		C_AdsDataIcon.strNowAdn = "Nend";

	}

	/*
	 * @function setHide
	 * @brief アイコン広告の非表示指示(更新も止める)
	 * @param なし
	 * @return なし
	 */
	public void setHide() {

		StopCoroutine ("scRefreshIcon");

		if (C_AdsDataIcon.bUseNend && C_AdsDataIcon.gcNend != null)
			C_AdsDataIcon.gcNend.Hide ();

		// Nothing is shown now; the last shown network moves to strPrevAdn.
		if (C_AdsDataIcon.strNowAdn != null) {
			C_AdsDataIcon.strPrevAdn = C_AdsDataIcon.strNowAdn;
			C_AdsDataIcon.strNowAdn = null;
		}

	}
}
