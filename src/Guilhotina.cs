/*
 * Swings a blade once per activation. t rises by one every 1.5 seconds and the rotation follows
 * 250 + 200 × curve(t); after 3 seconds, when t passes 2, the object deactivates.
 */
using UnityEngine;

public class Guilhotina : MonoBehaviour {
	public AnimationCurve curve;
	float t = 0;

	// Use this for initialization
	void Start () {
		curve.preWrapMode = WrapMode.Clamp;
		curve.postWrapMode = WrapMode.PingPong;
	}

	void OnEnable()
	{
		t = 0;
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioGuilhotinaMaior);
		curve.preWrapMode = WrapMode.Clamp;
		curve.postWrapMode = WrapMode.PingPong;
	}
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime / 1.5f;
		transform.rotation = Quaternion.Euler(new Vector3(0,0, 250 + (200 * curve.Evaluate(t))));

		if (t > 2)
		{
			gameObject.SetActive(false);
		}
	}
}
