/*
 * Moves itself to a given position, tints three particle systems one color, then plays p1 with its
 * children.
 */
using UnityEngine;

public class ChargingSkillEffect : MonoBehaviour
{

	public ParticleSystem p1;
	public ParticleSystem p2;
	public ParticleSystem p3;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public void PlayEffect (Vector3 pos, Color col)
	{
		p1.startColor = col;
		p2.startColor = col;
		p3.startColor = col;
		transform.position = pos;
		p1.Play (true);
	}
}
