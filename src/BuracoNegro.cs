/*
 * Plays its particles when enabled and pulses its collider: on for 1.7 of every 2 seconds.
 */
using UnityEngine;

public class BuracoNegro : MonoBehaviour
{

	public Collider2D col;
	public ParticleSystem part;

	void Start ()
	{
	
	}

	void OnEnable ()
	{
		part.Play (true);
	}

	void Update ()
	{
		if (Time.time % 2 > .3f) {
			col.enabled = true;
		} else {
			col.enabled = false;
		}
	}
}
