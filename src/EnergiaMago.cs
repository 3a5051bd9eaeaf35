using UnityEngine;

public class EnergiaMago : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		// The bolt moves right at 10 units per second. It is removed once past x = 15, checked
		// before this frame's move.
		if(transform.position.x > 15)
		{
			Destroy(this.gameObject);
		}

		transform.Translate(Vector3.right * Time.deltaTime * 10);

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.tag == "Inimigo")
		{
			Destroy(this.gameObject);
		}
	}
}
