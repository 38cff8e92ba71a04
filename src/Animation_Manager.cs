using UnityEngine;

//================================
//	キャラクター表示管理
//================================
public class Animation_Manager : MonoBehaviour
{
	private static Animation_Manager myInstance;
	
	public bool PlaySE_Flg = true;			//スプライトアニメーションのSEを鳴らすか
	
	[SerializeField]
		private tk2dSpriteAnimator tk2SpAmChara;	//キャラクター
	
	public static Animation_Manager Instance
	{
		get
		{
			if(myInstance == null) myInstance = FindObjectOfType(typeof(Animation_Manager)) as Animation_Manager;
			
			return myInstance;
		}
	}
	
	/// <summary>
	/// Plays the stand clip "{type}_Stand{StandNo}_Face{FaceNo}", e.g. "Type_A_Stand1_Face0".
	/// RANDOM picks one of Type_A to Type_F.
	/// </summary>
	public void ChangeCharaStand(EnumCharaType CharaType, int StandNo, int FaceNo)
	{
		if(EnumCharaType.RANDOM == CharaType)
		{
			CharaType = (EnumCharaType)Random.Range((int)EnumCharaType.Type_A, (int)EnumCharaType.Type_F + 1);
		}
		
		tk2SpAmChara.Play(CharaType.ToString() + "_Stand" + StandNo + "_Face" + FaceNo);
	}
}
