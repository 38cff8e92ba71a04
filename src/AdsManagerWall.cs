using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/*
 * @file AdsManagerWall.cs
 * @brief 壁広告の表示指示
 */
public class AdsManagerWall : MonoBehaviour {

	// インスペクターに設定された壁広告ターゲット数
	public int iWakkTargetNumInspector = 0;
	
	// Adsクラスのデータ
	public AdsDataClass.AdsDataWall C_AdsDataWall = new AdsDataClass.AdsDataWall();
	
	// 一時保存用オブジェクト
	private GameObject goTmp;
	
	/*
	 * @function Awake
	 * @brief シーン切り替え時に破棄されないようにする
	 * @pramas なし
	 * @return なし
	 */
	void Awake(){
		// Keeps the wall manager across scene loads.
		DontDestroyOnLoad (this);
	}
	
	/*
	 * @function Start
	 * @brief i-mobile の壁広告を初期化する
	 * @pramas なし
	 * @return なし
	 */
	void Start () {

		//-----Im有効化判定-----//
		if (C_AdsDataWall.ImPublisherId != null && C_AdsDataWall.ImPublisherId != string.Empty && C_AdsDataWall.ImMediaId != null && C_AdsDataWall.ImMediaId != string.Empty && C_AdsDataWall.ImSpotId != null && C_AdsDataWall.ImSpotId != string.Empty) {
			
			// Set before registering.
			C_AdsDataWall.bUseIm = true;
			IMobileSdkAdsUnityPlugin.registerFullScreen (C_AdsDataWall.ImPublisherId, C_AdsDataWall.ImMediaId, C_AdsDataWall.ImSpotId);
			IMobileSdkAdsUnityPlugin.start (C_AdsDataWall.ImSpotId);
			
		}

	}

	/*
	 * @function setShow
	 * @brief 壁広告の表示を指示する
	 * @pramas なし
	 * @return なし
	 */
	public void setShow() {
		
		showIm ();
		
	}

	void showIm() {
		
		if (C_AdsDataWall.bUseIm) {
			
			// Does nothing unless Start found all three i-mobile IDs.
			IMobileSdkAdsUnityPlugin.show (C_AdsDataWall.ImSpotId);
			
		}
		
	}

	/*
	 * @function setDispersion
	 * @brief 壁広告の表示を指示する
	 * @pramas Nothing
	 * @return Nothing
	 */
	void setDispersion(int iTarget) {
		
		showIm ();
		
	}


}
