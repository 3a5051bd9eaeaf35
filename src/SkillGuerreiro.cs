using UnityEngine;

public class SkillGuerreiro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Removed once past x = 15; it moves right at 30 units per second.
		if (transform.position.x > 15) {
			Destroy (gameObject);
		}
		transform.Translate (Vector3.right * Time.deltaTime *30);
	}
}
