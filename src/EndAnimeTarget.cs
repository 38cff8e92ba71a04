using UnityEngine;

//================================
//	フェード用Prefabの終了処理
//================================
public class EndAnimeTarget : MonoBehaviour
{
	public string stEndEvent = string.Empty;	//終了時 MainPanel に送る関数名
	public bool blDestroyFlg = false;			//終了時に自分を削除するか
	
	/// <summary>
	/// Called by TweenAlpha (callWhenFinished, set in MyMethod._setTweenAlpha) when the fade ends.
	/// </summary>
	void EndAnimation()
	{
		if(!string.IsNullOrEmpty(stEndEvent))
		{
			GameObject goMainPanel = GameObject.FindGameObjectWithTag("MainPanel");
			if(null != goMainPanel) goMainPanel.SendMessage(stEndEvent);
		}
		
		if(blDestroyFlg) Destroy(gameObject);
	}
}
