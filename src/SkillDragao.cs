/*
 * Flies right at seven units per second, bobbing around its spawn height on a looped curve, with
 * randomly tinted green particles; destroyed past x 20.
 */
using UnityEngine;

public class SkillDragao : MonoBehaviour {

	public AnimationCurve curve;
	private Vector3 posY;
	public ParticleSystem parte1;
	// Use this for initialization
	void Start () {

	}

	void Awake(){
		float q =Random.Range (0.3f, 0.8f);
		parte1.startColor = new Color(q, 1, q);
		parte1.Play ();
		curve.preWrapMode = WrapMode.Loop;
		curve.postWrapMode = WrapMode.Loop;
		posY = transform.position;
	}

	// Update is called once per frame
	void Update () {
		// A curve value of 1 lifts it 1.5 units above the spawn height.
		transform.position = new Vector3 (transform.position.x, posY.y + curve.Evaluate (Time.time) * 1.5f, transform.position.z);
		if (transform.position.x > 20) {
			Destroy (gameObject);
		}
		transform.Translate (Vector3.right * Time.deltaTime *7);
	}
}
