/*
 * Switches a character into a stroking state while its collider is held: particles on, a face
 * change and a looping sound, all undone on release or when EndNade is called.
 */
using UnityEngine;

public class NadeNadeManager : MonoBehaviour {
	
	[SerializeField] Animation_FaceChange	AmFc;				//顔変更スクリプト用
	[SerializeField]
	private string St_Face;

	void Awake () {
		// The collider stays off until Start, so presses before then are not received.
		GetComponent<BoxCollider>().enabled = false;
	}
	
	void Start(){
		GetComponent<BoxCollider>().enabled = true;
	}
	
	public void EndNade(){
		GetComponent<BoxCollider>().enabled = false;
		NadeMode(false);
	}
	
	/// <summary>
	/// Nothing happens when St_Face is empty; otherwise a press starts stroking only while game
	/// buttons are enabled, and any other press event stops it.
	/// </summary>
	void OnPress(bool isPressed){
		//_D_通常タッチやウィンドウが開いている時は音を鳴らさない
		if(string.Empty != St_Face){
			if (isPressed && true == BtnActController.GameButtonFlg){
				NadeMode(true);
			}else{
				NadeMode(false);
			}
		}
		
	}
	
	private void NadeMode(bool m_ModeFlg){
		
		if(m_ModeFlg){
			Debug.Log("NadeNadeManager isPressed=TRUE");
			ParticleInstans.Instance.ParticleMode(true);
			AmFc.SwitchFace_ChangeModeFALSE(St_Face);			//アニメション名にて彩の処理
			AudioManager.Instance._Play("SE_NadeNade");
			}else{
				ParticleInstans.Instance.ParticleMode(false);
			AmFc.SwitchFace_ChangeModeTRUE();					//代入済み名にて彩の処理
			Debug.Log("NadeNadeManager isPressed=FALSE");
			AudioManager.Instance._Stop("SE_NadeNade");
				}
	}
	
}
