/*
 * Turns an NGUI click into a SendMessage call on a target object chosen by TargetType. For
 * AppManager and MainPanel, the object with that tag is looked up on each click; ObjectSelect uses
 * the assigned TargetObj. The click works only while the global game-button flag is set, unless
 * DoNotUseflags bypasses that check. Unlike the app button, this click clears no flags itself.
 */
using UnityEngine;


//一回のみクリック可能タイプ

//----------------------------------------
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UISprite))]
public class GameButtonManager : MonoBehaviour
{		
	[HideInInspector]
	public enumTargetType TargetType;
	[HideInInspector]
	public GameObject TargetObj;
	[HideInInspector]
	public bool ArgumentUseFlg;
	[HideInInspector]
	public string functionName;									//ボタンでCallするFunction
	[HideInInspector]
	public string strArgument;
	[HideInInspector]
	public int intArgument;
	[HideInInspector]
	public bool arrFlg;											//int型をstring配列に変換するフラグ
	[HideInInspector]
	public bool DoNotUseflags;
	
	[HideInInspector]
	public enum enumTargetType
	{
		AppManager = 0,
		MainPanel = 1,
		ObjectSelect = 2,
	}
	
	void OnClick()
	{
		if(true == DoNotUseflags || true == BtnActController.GameButtonFlg)		//管理オブジェクトでのみ実行可能
		{
			if(string.Empty==functionName) return;
			
			switch(TargetType)
			{
			case enumTargetType.AppManager:
				TargetObj = GameObject.FindGameObjectWithTag("AppManager");
				break;
			case enumTargetType.MainPanel:
				TargetObj = GameObject.FindGameObjectWithTag("MainPanel");
				break;
			}
			
			// If the tagged object isn't found, TargetObj becomes null and nothing is sent.
			if(null != TargetObj)
			{
				
				if(true == ArgumentUseFlg) 		//引数がある場合
				{
					
					// With arrFlg and a string argument, both values go as one two-element string
					// array, int first: intArgument 3 and strArgument "a" send {"3","a"}.
					if(true == arrFlg && strArgument != string.Empty)
					{
						string[] arr;
						string intText = intArgument.ToString();
						arr = new string[]{intText,strArgument};
						TargetObj.SendMessage(functionName,arr);
						intText = null;
						arr = null;
					}
					else if(strArgument != string.Empty)
					{
						Debug.Log("TargetObj="+TargetObj);
						Debug.Log("functionName="+functionName+"  strArgument="+strArgument);
						TargetObj.SendMessage(functionName,strArgument);
					}

					else TargetObj.SendMessage(functionName,intArgument);
				}
				else				TargetObj.SendMessage(functionName);
			}
			
		}
	}
}
