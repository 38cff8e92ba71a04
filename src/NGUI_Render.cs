using UnityEngine;

public enum EnumRenderType{
		Default_Quene,			//変更なし
		Flomt,					//前
		Backfloat,				//後ろ
	}

public class NGUI_Render : MonoBehaviour {

	public EnumRenderType RenderType = EnumRenderType.Default_Quene;
	/// <summary>
	/// Front takes the last queue (5000) and back the first (0) of Unity's 0-5000 range; the
	/// renderer and each direct child must have a Renderer.
	/// </summary>
	int RenderQueue = 5000;

	void OnValidate () {
	}
	
	void Awake () {
		//--- 明示的初期化はスキップ
		if(EnumRenderType.Default_Quene == RenderType){return;}
		
		changeRender();
		// Accessing .material creates a per-renderer material instance.
		GetComponent<Renderer>().material.renderQueue =  RenderQueue;

		Transform tfChild = transform;
		for (int i = 0; i < tfChild.childCount; ++i)
		{
			tfChild.GetChild(i).gameObject.GetComponent<Renderer>().material.renderQueue = RenderQueue;
		}
		


	}
	
	void changeRender(){
		// Flomt Backfloat
		if(EnumRenderType.Flomt == RenderType){
				RenderQueue = RenderQueue;
			}else{
				RenderQueue = 0;
			}
		
	}
}
