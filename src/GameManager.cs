using UnityEngine;
using MyLibrary;

//================================
//	各シーン管理の基底
//	サウンド登録・結果テキスト読込
//================================
public class GameManager : MonoBehaviour
{
	public static bool GamePlayFlg;
	
	/// <summary>
	/// Rows of the results CSV, two a type (表 then 里): type n is rows 2n-2 and 2n-1. Column 1 is
	/// the text, with '@' where a line breaks.
	/// </summary>
	public static string[,] LoadResultsText;
	
	private const string ResultsTextPath = "CSV/ResultsText";
	private const float BrackTime = 0.8f;		//フェード時間
	
	protected void Start()
	{
		//	シーンで鳴らすサウンドを登録（登録済みは無視される）
		AudioManager.Instance._SetData("BGM_Top", enumSoundType.BGM);
		AudioManager.Instance._SetData("BGM_Results", enumSoundType.BGM);
		AudioManager.Instance._SetData("SE_Button", enumSoundType.SE, false, 1.0f, false);
		AudioManager.Instance._SetData("SE_NadeNade", enumSoundType.SE, false, 1.0f, false);
		
		//	結果テキストは一回のみ読込
		if(null == LoadResultsText) LoadResultsText = LoadCSV(ResultsTextPath);
		
		Game_IStart();
	}
	
	/// <summary>
	/// シーン毎の開始処理。既定ではロード後にボタン操作を可能にする（BtnActController.AppButtonFlg 参照）
	/// </summary>
	protected virtual void Game_IStart()
	{
		BtnActController.ButtonPushFlag(true);
	}
	
	/// <summary>
	/// Black fade-in: Effect/Effect_Brack under the EffectPanel, alpha 1 to 0, destroyed when it
	/// ends.
	/// </summary>
	public static void Brack_IN()
	{
		if(null != GameObject.FindGameObjectWithTag("EffectPanel"))
		{
			GameObject goEffectObj = MyMethod._ObjectInstanceStartRetrun("Effect/Effect_Brack", GameObject.FindGameObjectWithTag("EffectPanel").transform);
			MyMethod._setTweenAlpha(ref goEffectObj, BrackTime, 1.0f, 0.0f);
			goEffectObj.GetComponent<EndAnimeTarget>().blDestroyFlg = true;
		}
	}
	
	//	CSV読込（行は改行、列はカンマで区切る）
	private static string[,] LoadCSV(string path)
	{
		TextAsset taCsv = Resources.Load(path) as TextAsset;
		string[] stLines = taCsv.text.Trim().Split('\n');
		string[,] stCells = new string[stLines.Length, 2];
		
		for(int i = 0; i < stLines.Length; i++)
		{
			string[] stLine = stLines[i].Trim().Split(',');
			stCells[i, 0] = stLine[0];
			stCells[i, 1] = stLine[1];
		}
		return stCells;
	}
}
