using UnityEngine;

//================================
//	顔アニメーション切替
//================================
public class Animation_FaceChange : MonoBehaviour
{
	[SerializeField]
		private tk2dSpriteAnimator tk2SpAmFace;		//顔
	[SerializeField]
		private string St_NormalFace;				//通常の顔のアニメーション名
	
	private bool NormalFaceMode = true;
	
	/// <summary>
	/// 通常モードを抜けて faceName のアニメーションを再生
	/// </summary>
	public void SwitchFace_ChangeModeFALSE(string faceName)
	{
		NormalFaceMode = false;
		tk2SpAmFace.Play(faceName);
	}
	
	/// <summary>
	/// 通常モードに戻して St_NormalFace を再生（通常モード中は何もしない）
	/// </summary>
	public void SwitchFace_ChangeModeTRUE()
	{
		if(NormalFaceMode) return;
		
		NormalFaceMode = true;
		tk2SpAmFace.Play(St_NormalFace);
	}
}
