/*
 * Handles store links, contact mail and SNS sharing through SocialConnector. call_SNS shares
 * PushText[i] with a bundled picture, and call_SNS_SS shares it with a fresh screenshot. Both go
 * through IE_SettingPicPath, which writes the image under persistentDataPath and then calls
 * SNS_Share. SNSshareFlg blocks a second share until the first one finishes. SS_Mode and
 * file_Check carry state from the coroutine to SNS_Share.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class SocialManager : MonoBehaviour {

	public string	Android_URL;
	public string	iOS_URL;
	public string	email				= string.Empty;
	public string	HashTag				= "#診断心理テスト";

	/// <summary>
	/// PushText and PicturePath are indexed by the same m_Index, so both need an entry at any index
	/// a caller passes.
	/// </summary>
	public List<string>	Twitter_HashTag	= new List<string> (){string.Empty};
	public List<string>	PushText		= new List<string> (){string.Empty};
	public List<string>	PicturePath		= new List<string> (){string.Empty};

	private string	MainPath			= "SocialConnectorTexture/";
	[HideInInspector]
	public bool		SNSshareFlg			= true;
	
	private bool	SS_Mode				;
	private bool	file_Check			;

	static SocialManager myInstance;

	public static SocialManager Instance
	{
		get{
			return myInstance;
		}
	}

	void Awake()
	{
		// The first instance to wake stays the singleton; later ones do not replace it.
		if(myInstance == null){
			myInstance = this;
		}
	}

	/// <summary>
	/// iOS Android別ストア表記
	/// </summary>
	public void call_ReviewURL(){
		Application.OpenURL (Android_URL);
	}

	/// <summary>
	/// Sns_共有関係 Default
	/// 120823
	/// 追加説明
	/// ゲーム中に対象のテキストと画像を勝手に出してくれるだけ
	/// 
	/// 2013.07.05現在
	/// Resourceフォルダに画像いれないと動かない
	/// 
	/// 受け渡しで渡してくれる画像パス
	/// </summary>
	public void call_SNS_Default(){
		call_SNS (0, string.Empty);
	}

	/// <summary>
	/// Sns_共有関係 Default
	/// 120823
	/// 追加説明
	/// ゲーム中に対象のテキストとスクリーンショットを勝手に送ってくれるだけ
	/// 
	/// 2013.07.05現在
	/// Resourceフォルダに画像いれないと動かない
	/// 
	/// 受け渡しで渡してくれる画像パス
	/// </summary>
	public void call_SNS_SS_Default(){
		call_SNS_SS (0, string.Empty);
	}

	/// <summary>
	/// Sns_共有関係
	/// 120823
	/// 追加説明
	/// ゲーム中に対象のテキストと画像を勝手に送ってくれるだけ
	/// 
	/// 2013.07.05現在
	/// Resourceフォルダに画像いれないと動かない
	/// 
	/// 受け渡しで渡してくれる画像パス
	/// </summary>
	/// <param name="m_Index">共有対象要素</param>
	/// <param name="m_AddText">最後の文章に追加する文字列</param>
	public void call_SNS (int m_Index, string m_AddText = "")
	{
		if (!SNSshareFlg)
			return;
		SNSshareFlg = false;

		string m_stPushText = PushText[m_Index] + m_AddText;
		// Example: PicturePath[0] = "a.png" gives "SocialConnectorTexture/a.png".
		string m_stPicPath = MainPath + PicturePath[m_Index];

		StartCoroutine (IE_SettingPicPath (m_stPushText, m_stPicPath));
	}

	/// <summary>
	/// Sns_共有関係
	/// 120823
	/// 追加説明
	/// ゲーム中に対象のテキストとスクリーンショットを勝手に送ってくれるだけ
	/// 
	/// 2013.07.05現在
	/// Resourceフォルダに画像いれないと動かない
	/// 
	/// 受け渡しで渡してくれる画像パス
	/// </summary>
	/// <param name="m_Index">共有対象要素</param>
	/// <param name="m_AddText">最後の文章に追加する文字列</param>
	public void call_SNS_SS	(int m_Index, string m_AddText = "")
	{
		if (!SNSshareFlg)
			return;
		SNSshareFlg = false;
		
		string m_stPushText = PushText[m_Index] + m_AddText;
		
		StartCoroutine (IE_SettingPicPath (m_stPushText));
	}

	/// <summary>
	/// 画像パス設定
	/// </summary>
	/// <returns>The setting pic path.</returns>
	/// <param name="m_stPushText">m_st push text.</param>
	/// <param name="m_stPicPath">m_st pic path.</param>
	IEnumerator IE_SettingPicPath (string m_stPushText, string m_stPicPath = "")
	{
		int	OS_Type = 0;
		// Forced to 1, so SNS_Share always appends the Android URL.
		OS_Type = 1;
		file_Check = false;
		
		// An empty path selects screenshot mode, which is what call_SNS_SS relies on.
		if (string.Empty == m_stPicPath) {
			SS_Mode = true;
			
			string StrSSFileName = "PicSNSimg.png";
			// Waiting for end of frame makes the capture include the finished frame.
			yield return new WaitForEndOfFrame (); 
			Application.CaptureScreenshot (StrSSFileName, 1);	// 承認用スクリーンショット
			yield return new WaitForEndOfFrame (); 
			
			m_stPicPath = Application.persistentDataPath + "/" + StrSSFileName;
			yield return null;
			file_Check = true;
		}else {
			
			string path = "file://" + Application.dataPath + "/StreamingAssets/" + m_stPicPath;
			// Replaces the line above with the jar form used to read files from inside an Android
			// package's assets.
			path = "jar:file://" + Application.dataPath + "!/assets/" + m_stPicPath;				//Android用
			
			
			using(WWW www = new WWW(path)){
				
				// Waits up to 10 seconds, then continues even if the download is still running.
				yield return StartCoroutine(WWW_TimeOutCheck(www, 10f));
				
				if(www.error != null){
					Debug.Log("DEBUG www.error" + www.error);
					SNSshareFlg = true;
					yield break;
				}
				
				// After a timeout without an error, isDone is false and file_Check stays false, so
				// SNS_Share shares nothing but still resets the flag.
				if (www.isDone) {
					
					// Keeps the source extension, e.g. "x.jpg" becomes PicSNSimg.jpg.
					m_stPicPath = Application.persistentDataPath + "/" + "PicSNSimg" + Path.GetExtension(path);				//PersitentにPicSNSimg.〇〇でファイル作る
					File.WriteAllBytes (m_stPicPath, www.bytes);
					file_Check = true;
					
					yield return null;
				}
			}
		}

		SNS_Share (OS_Type, m_stPushText, m_stPicPath);
		
	}

	// WWWタイムアウトチェック
	IEnumerator WWW_TimeOutCheck(WWW www , float timeout){
		// Measured in scaled game time, so pausing time scale stretches the timeout.
		float requestTime = Time.time;
		
		while(!www.isDone){
			if(Time.time - requestTime < timeout){
				yield return null;
			}else{
				Debug.Log("WWW_TimeOutCheck TimeOut");
				break;
			}
		}
		
		yield return null;
		
	}

	/// <summary>
	/// Sns_共有関係 OS判別
	/// 120823
	/// </summary>
	/// <param name="m_OSType">OS判別(間違っても触らないでﾅﾝﾃいっちゃ駄目ｩ)</param>
	/// <param name="m_Text">m_stに付随する文字列(openGraph)</param>
	/// <param name="m_picPath">iOS配置時nativeSDKで送ってくれる画像パス</param>
	private void SNS_Share (int m_OSType, string m_Text, string m_picPath)
	{

		// Type 1 adds a tab, " [Android]" and the URL; 2 and 3 add iOS or both; any other value
		// adds nothing.
		if (m_OSType == 1) {
			m_Text = m_Text + "\t [Android]" + Android_URL;
		} else if (m_OSType == 2) {
			m_Text = m_Text + "\t  [iOS]" + iOS_URL;
		}else if (m_OSType == 3) {
			m_Text = m_Text + "\t  [Android]" + Android_URL + "\t  [iOS]" + iOS_URL;
		}

		m_Text = m_Text + " " + HashTag + " ";

		// Tells GameResultManager that screenshot setup is over, only after a screenshot share.
		if (SS_Mode) {
			SS_Mode = false;
			GameResultManager.Instance.SS_Setting_End();
		}

		if (file_Check) {
			SocialConnector.Share(m_Text, null, m_picPath);
		}

		SNSshareFlg = true;

	}

	/// <summary>
	/// お問い合わせ
	/// メール投げ込み
	/// </summary>
	public void Call_Mall(){
		string appOS ;
		string StrSubject = string.Empty;
		string StrBody = string.Empty;
		
		appOS = "Android";
		StrSubject = "[問い合わせ:" + Application.productName + "(" + appOS + ")]";
		// Subject and body are percent-escaped for the mailto URL; the body is empty.
		Application.OpenURL("mailto:" + email + "?subject=" + System.Uri.EscapeDataString(StrSubject) +"&body=" + System.Uri.EscapeDataString(StrBody));
	}
}
