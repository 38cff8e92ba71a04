/*
 * Sets the render queue and sorting order of every particle system under this object. The queue is
 * 3000 plus the given layer offset.
 */
using UnityEngine;

public class ParticleLayer : MonoBehaviour {
	
	private const int DefaultrenderQueue = 3000;

	[HideInInspector]
	public int p_RenderQueue;

	/// <summary>
	/// Resetting the component in the editor puts the offset back to 0.
	/// </summary>
	void Reset(){
		set_Layer(0);
	}
	
	public void set_Layer( int int_Layer) {
			
		p_RenderQueue = int_Layer;

		foreach (var childParticle in transform.gameObject.GetComponentsInChildren<ParticleSystem>()){
	
			// sharedMaterial is changed, so every renderer using the same material gets the new
			// queue; layer 5 gives 3005.
			childParticle.GetComponent<Renderer>().sharedMaterial.renderQueue = DefaultrenderQueue + int_Layer;
			childParticle.GetComponent<Renderer>().sortingOrder = 30001;
			Debug.Log ("material.renderQueue=" + childParticle.GetComponent<Renderer>().sharedMaterial.renderQueue);
			
	 	}
	}
}
