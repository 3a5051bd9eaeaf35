using UnityEngine;

public class ParticleCollision : MonoBehaviour {

	public GameObject pai;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnParticleCollision(GameObject other)
	{
		// Passes the hit on to pai, which must handle OnParticleCollision.
		pai.SendMessage("OnParticleCollision", other);

	}


}
