/*
 * Scene-wide access point for one particle system whose emission is switched on and off. Start
 * registers the instance and turns emission off.
 */
using UnityEngine;

public class ParticleInstans : MonoBehaviour {

	[SerializeField]
	private ParticleSystem ps;

	// instance
    private static ParticleInstans myInstance;
    public static ParticleInstans Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(ParticleInstans)) as ParticleInstans;
            }
            return myInstance;
        }
    }
	
	void Start () {
		myInstance = this;
		ParticleMode(false);
	}

	/// <summary>
	/// Called with no argument it turns emission on.
	/// </summary>
	public void ParticleMode(bool Mode = true){
		
		ps.enableEmission = Mode;
	}
}
