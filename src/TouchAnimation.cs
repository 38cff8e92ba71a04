/*
 * On each left-button press, spawns a particle prefab at the touch point under a parent object,
 * capped at five live children. The new instance gets a fixed scale.
 */
using UnityEngine;

public class TouchAnimation : MonoBehaviour {

//	パーティクルと生成する親
	[SerializeField]
	private GameObject	ParticleParentObj;
	[SerializeField]
	private GameObject	InstParticle = null;

	private GameObject	TempParticle;

	private Ray TempRay;
	[System.NonSerialized]
	private int MaxInstParticle = 5;

	private void Update(){
		if(Input.GetMouseButtonDown(0)) InstansEffect(Camera.main.ScreenPointToRay(Input.mousePosition));
	}

	/// <summary>
	/// 移動で使うやつ。
	/// </summary>
	private void objDestroy(){

		if (null != TempParticle) {
			Destroy(TempParticle);
			TempParticle = null;
		}
	}

	/// <summary>
	/// パーティクル生成
	/// </summary>
	/// <param name="mray">Mray.</param>
	private void InstansEffect(Ray mray){

		//画面に残ってる分以上はタッチしても生成しないように。
		if(ParticleParentObj.transform.childCount < MaxInstParticle){
			TempParticle = Instantiate(InstParticle);
			TempParticle.transform.parent = ParticleParentObj.transform;
			// Uses the ray origin's x and y and flattens z to 0.
			TempParticle.transform.position = new Vector3(mray.origin.x , mray.origin.y , 0);
			TempParticle.transform.localScale = new Vector3(10f , 10f , 1f);
			TempParticle = null;
		}
	}
}
