/*
 * Destroys its own GameObject once the attached particle system is no longer alive.
 */
using UnityEngine;

public class ShurikenParticle : MonoBehaviour {
	
	ParticleSystem ThisParticle;
	
	void Awake(){
		ThisParticle = GetComponent<ParticleSystem>();
	}
	
	void Update () {
		
		//消す
		if(ThisParticle != null && !ThisParticle.IsAlive()){
			Destroy(gameObject);
		}
	}
}
