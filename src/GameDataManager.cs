using UnityEngine;

//================================
//	シーン間で受け渡すデータ
//	GameObject Setting
//================================
public class GameDataManager : MonoBehaviour
{
	private static GameDataManager myInstance;
	
	[HideInInspector]
	public int _ResultsNo;		//結果タイプ 1～6
	[HideInInspector]
	public int _Percentage;		//結果の数値
	[HideInInspector]
	public bool _SceneMoveFlg;	//true:白フェード false:黒フェード
	
	public static GameDataManager Instance
	{
		get
		{
			if(myInstance == null) myInstance = FindObjectOfType(typeof(GameDataManager)) as GameDataManager;
			
			return myInstance;
		}
	}
	
	public void Awake()
	{
		// Instance may already point here if another Awake asked for it first.
		if(myInstance == null || myInstance == this)
		{
			myInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);	//Scene再生成時
		}
	}
}
