/*
 * Fills a loading gauge over a tween, then fades in a white effect whose end event loads the
 * results scene. iTweenAnime handles both steps: "LoadGage" starts the fill and its completion
 * passes "iTweenEnd" back to it.
 */
using UnityEngine;
using System.Collections;
using MyLibrary;

public class ResultLoad : MonoBehaviour {
	
	private GameObject goEffectObj;
	public GameObject goLoadGage;	//UI_Progressbar_Fill
	private float EffectWaitTime = 0.8f;
	private UISprite UisLoadGage;
	
	// Use this for initialization
	void Start(){
		
		iTweenAnime("LoadGage");
	}
	
	private void iTweenAnime(string Type){
		
		Hashtable table = new Hashtable();
		
		switch(Type){
		case "LoadGage":
			
			// The fill starts at 0 and Update_Value sets it on every tween update until it reaches
			// 1.
			UisLoadGage = goLoadGage.GetComponent<UISprite>();
			UisLoadGage.fillAmount = 0.0f;
			
			table.Add("Time", 4);
			table.Add("from", 0.0f);
			table.Add("to", 1.0f);
			table.Add("onupdate", "Update_Value");
			// On completion iTween calls iTweenAnime with "iTweenEnd", which starts the fade.
			table.Add("oncomplete", "iTweenAnime");
			table.Add("oncompleteparams", "iTweenEnd");
			table.Add("oncompletetarget", this.gameObject);
			
			iTween.ValueTo(this.gameObject, table);
			break;
			
		case "iTweenEnd":
			UisLoadGage = null;
			whiteOut();
			
			break;
		}
		
		table = null;
	}
	
	//毎フレームゲージ値を処理
	void Update_Value(float value){
		UisLoadGage.fillAmount = value;
	}
	
	/// <summary>
	/// Tweens the white effect from alpha 0 to 1, the opposite of the results scene's fade-out;
	/// nothing happens when no object is tagged EffectPanel.
	/// </summary>
	private void whiteOut(){
		if (null != GameObject.FindGameObjectWithTag("EffectPanel")){
				
			
			if (null == goEffectObj) {
				goEffectObj = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Effect/Effect_White", GameObject.FindGameObjectWithTag("EffectPanel").transform);
			}
			MyLibrary.MyMethod._setTweenAlpha(ref goEffectObj, EffectWaitTime , 0.0f, 1.0f);
			// The end event name matches SceneResult below.
			goEffectObj.GetComponent<EndAnimeTarget>().stEndEvent = "SceneResult";
			goEffectObj.GetComponent<EndAnimeTarget>().blDestroyFlg = false;
		}
	}
	
	void SceneResult(){
		Application.LoadLevel("SceneResults");		
	}
}
