/*
 * Handles an NGUI click that works only while the global app-button flag is set. It clears both
 * global button flags, plays a sound and, if OnFadeOut is set, fades out the BGM and shows a black
 * fade effect. It then sends a named message to a target object. Nothing in this class sets the
 * flags back.
 */
using UnityEngine;

using System.Collections;
using MyLibrary;

//一回のみクリック可能タイプ

//----------------------------------------
[RequireComponent(typeof(BoxCollider))]
public class AppButtonManager : MonoBehaviour
{
	public GameObject TargetObj;
	public string functionName;									//ボタンでCallするFunction
	public string PlaySound;									//SE Name
	public int intArgument;
	public bool OnFadeOut=true;										//BGM停止しExit処理を行うか

	void OnClick()
	{
		if(BtnActController.AppButtonFlg == true)		//管理オブジェクトでのみ実行可能
		{
			// An empty functionName does nothing and leaves the flags set.
			if(string.Empty==functionName) return;
			
			BtnActController.AppButtonFlg = false;
			BtnActController.GameButtonFlg = false;
			
			if(null == TargetObj)
			{
				// Falls back to the object tagged AppManager when no target was assigned.
				TargetObj = GameObject.FindGameObjectWithTag("AppManager");
			}
			
			StartCoroutine("waitForBtnAction");
		}
	}
	
	private System.Collections.IEnumerator waitForBtnAction()
	{
		AudioManager.Instance._Play(PlaySound);
		
		float SoundWaitTime = AudioManager.Instance._ReturnSoundLength(PlaySound);
		float EffectWaitTime = 0.8f;
		
		if(true == OnFadeOut) AudioManager.Instance._Stop(enumSoundType.BGM, true);
		// Waits the full clip length so the click sound finishes first. An unregistered sound
		// returns 0, giving almost no wait.
		yield return new WaitForSeconds(SoundWaitTime);
		
		if(true == OnFadeOut)
		{
			if(null != GameObject.FindGameObjectWithTag("EffectPanel"))
			{
				GameObject goTempObj = MyMethod._ObjectInstanceStartRetrun("Effect/Effect_Brack",GameObject.FindGameObjectWithTag("EffectPanel").transform);
				MyMethod._setTweenAlpha(ref goTempObj,EffectWaitTime,0,1);
				goTempObj = null;
			}
			yield return new WaitForSeconds(EffectWaitTime);
		}
		
		//------------------
		//アプリ管理移動
		//------------------
		if(null != TargetObj)
		{
			// An intArgument of 0 or below is treated as no argument, so 0 can't be passed as a
			// value.
			if(1<=intArgument)	TargetObj.SendMessage(functionName,intArgument);
			else			TargetObj.SendMessage(functionName);
			// Clearing the target makes the next click look up the AppManager tag again.
			TargetObj = null;
		}
	}
}
