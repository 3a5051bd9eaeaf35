using UnityEngine;

public class Grade : MonoBehaviour {

	private bool colidiu;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// colidiu makes each instance deliver Hit only once.
		if (other.tag == "Player" && !colidiu)
		{
			other.SendMessage("Hit", transform.position);
			colidiu = true;
		}
	}
}
