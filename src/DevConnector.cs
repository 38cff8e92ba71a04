/*
 * Persistent singleton that opens the Google Play developer page for the serialized Android_DevID
 * in the browser. A second instance destroys its whole GameObject in Awake, so only the first one
 * survives scene loads.
 */
using UnityEngine;

/*
 * 他アプリとのコネクト
 * @file DevConnector.cs
 */
public class DevConnector : MonoBehaviour {

	[SerializeField] private string Android_DevID;
	[SerializeField] private string WebViewURL_iOS;

	// インスタンス
	private static DevConnector myInstance;
	public static DevConnector Instance{
		get{
			return myInstance;
		}
	}
	
	void Awake(){
		//スタートで割り振りされた場合に DESTROY
		if(myInstance != null){
			Destroy(this.gameObject);
			return;
		}
		myInstance = this;
		
		DontDestroyOnLoad(this.gameObject);
	}

	//開発者ページをブラウザで起動
	public void OpenURL_DevWeb() {

		string BrowserURL = string.Empty;


		//androidの場合
		BrowserURL = "https://play.google.com/store/apps/developer?id=" + Android_DevID;

		
		bool isOpen = (BrowserURL != string.Empty);
		
		if (isOpen) {
			
			Application.OpenURL(BrowserURL); 
			
		}
		

	}
}
