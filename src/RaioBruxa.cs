/*
 * Shows a random texture on its quad, self-destructs after 0.4 seconds, and sends Hit with its
 * position to the first Player touched.
 */
using UnityEngine;

public class RaioBruxa : MonoBehaviour {

	public Texture2D[] raios;
	public Renderer quad;
	private bool hit = false;
	void Start () {
		int idx = Random.Range (0, raios.Length);
		quad.material.SetTexture ("_MainTex", raios[idx]);
		Destroy (gameObject, 0.4f);
	}

	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Player" &&  !hit) {
			hit = true;
			other.SendMessage ("Hit", transform.position);
		}
	}
}
