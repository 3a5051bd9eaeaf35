/*
 * A falling blade that destroys itself after 2 seconds. When it touches a floor collider it puffs
 * smoke; unless pass is set, it also sinks 2 units, stops physics and parents itself to that
 * floor.
 */
using UnityEngine;

public class GuilhotinaP : MonoBehaviour {
	public Rigidbody2D _rigid;
	public bool pass;

	// Use this for initialization
	void Start () {
		Destroy(gameObject,2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "FloorCol")
		{
			if (!pass)
			{
				transform.position += Vector3.down * 2;
				_rigid.isKinematic = true;
				_rigid.Sleep();
				transform.parent = other.transform;
			}
			Recursos.Instancia.hitFumaca.transform.position = transform.position;
			Recursos.Instancia.hitFumaca.Emit(10);
		}
	}
}
