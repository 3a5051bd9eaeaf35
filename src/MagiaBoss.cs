using UnityEngine;

public class MagiaBoss : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The projectile travels left at 15 units per second. It is removed once it passes x =
		// -15.
		if (transform.position.x > -15) {
			transform.Translate (Vector3.left * Time.deltaTime * 15);
        } else {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Player") {
			// The player is hit with the projectile's position, and the projectile is removed.
			other.SendMessage ("Hit", transform.position);
			Destroy (gameObject);
		}
	}
}
