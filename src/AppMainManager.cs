/*
 * Keeps one persistent app manager across scene loads. The first instance survives and enables
 * both global button flags, and any later copy created by a reloaded scene destroys itself.
 * InstanceGuidance clears the app-button flag, then either shows an interstitial ad or spawns a
 * gallery or staff-roll panel under the effect panel's _SettingObject child.
 */
using UnityEngine;
using MyLibrary;

//================================
//	アプリ動作に関係するデータ
//	GameObject Setting
//================================
public class AppMainManager : MonoBehaviour
{
	private static AppMainManager myInstance;
	
	[HideInInspector]
	public bool Lock_AdsVideoFlg;
	
	public static AppMainManager Instance
	{
		get
		{
			// Falls back to a scene search when accessed before Awake has stored the instance.
			if(myInstance == null) myInstance = FindObjectOfType(typeof(AppMainManager)) as AppMainManager;
			
			return myInstance;
		}
	}
	
	public void Awake()
	{
		if(myInstance == null)
		{
			myInstance = this;
			DontDestroyOnLoad(gameObject);
			BtnActController.AppButtonFlg = true;
			BtnActController.GameButtonFlg = true;
		}
		else
		{
			Destroy(gameObject);	//Scene再生成時
		}
	}
	
	private void InstanceGuidance(int GuidanceType)
	{
		BtnActController.AppButtonFlg = false;
		
		if(1 == GuidanceType)
		{
			//アプリレビュー
			AdsManager.instance.ctrlShowInters(false,0.3f);

			// Only the ad branch re-enables the flags here. The panel branches leave app buttons
			// off.
			BtnActController.AppButtonFlg = true;
			BtnActController.GameButtonFlg = true;
		}
		else if(2 == GuidanceType)
		{
			//イラスト図鑑
			MyMethod._ObjectInstanceStart("Guidance/Guidance_Gyallery",GameObject.FindWithTag("EffectPanel").transform.FindChild("_SettingObject").transform,Vector3.one,new Vector3(0,-55,0));
		}
		else if(3 == GuidanceType)
		{
			//スタッフロール
			MyMethod._ObjectInstanceStart("Guidance/Guidance_Staff",GameObject.FindWithTag("EffectPanel").transform.FindChild("_SettingObject").transform,Vector3.one,new Vector3(0,-55,0));
		}
		
	}

}
