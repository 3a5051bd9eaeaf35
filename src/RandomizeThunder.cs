using UnityEngine;

public class RandomizeThunder : MonoBehaviour {

	public Texture2D[] raios;
	public Renderer quad;
	// Use this for initialization
	void Start () {
		// Int Random.Range excludes the upper bound, so any non-empty raios is indexed safely.
		int idx = Random.Range (0, raios.Length);
		quad.material.SetTexture ("_MainTex", raios[idx]);
		// Relies on the Recursos singleton existing already; one shared ground effect is moved and
		// replayed per bolt.
		Recursos.Instancia.hitThunderChao.transform.position = transform.position;
		Recursos.Instancia.hitThunderChao.Play (true);
		Destroy (gameObject, 0.3f);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
