/*
 * Sets up the title scene: it raises the title flag, starts the black fade-in, then on game start
 * picks a random character pose, plays title music and enables buttons.
 */
using UnityEngine;

public class TopSceneController : GameManager
{

	/// <summary>
	/// Static, so it survives scene loads and marks that the title has already been entered once.
	/// </summary>
	public static bool TopAwakeFlg = false;
	public static bool TopSceneFlg = false;



    void Awake()
    {	
		TopSceneFlg = true;
		GameManager.GamePlayFlg = false;
		GameManager.Brack_IN();
			
		
	}

    // Use this for initialization
    protected override void Game_IStart()
    {
		Debug.Log("TopSceneController_Start");
		Animation_Manager.Instance.ChangeCharaStand(EnumCharaType.RANDOM, 1, 0);
		AudioManager.Instance._Play("BGM_Top");  //Top
		BtnActController.ButtonPushFlag(true);
		// The interstitial is skipped on the first entry to the title and shown on every later
		// one.
		if(TopAwakeFlg){
			AdsManager.instance.ctrlShowInters(false , 9999f);
		}else{
			TopAwakeFlg = true;
		}
		
    }
	private void OnDestroy()
	{
		iTween.Stop();
		Resources.UnloadUnusedAssets();	//現在使われてないデータを解放
	}
	public void GoodAdTest(){
		Debug.Log("GoodAdTest");
	}
}
