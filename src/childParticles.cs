using UnityEngine;

/// <summary>
/// Copies the parent particle system's emission on or off state every frame.
/// </summary>
public class childParticles : MonoBehaviour {
	
	ParticleSystem ps;
	
	// Use this for initialization
	void Start () {
		
		ps = transform.parent.GetComponent<ParticleSystem>();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		particleSystem.enableEmission = ps.enableEmission;
		
	}
}
