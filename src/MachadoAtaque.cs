/*
 * Thrown axe: a single impulse launches it, it sticks where it hits the floor, and ReturnToPlayer
 * hands it back after 2.5 seconds, or earlier if it touches the player more than one second after
 * the throw. While the player's iraViking is set, it is drawn 1.5 times larger and calls
 * CastThunder two units ahead of any enemy contact.
 */
using UnityEngine;

public class MachadoAtaque : MonoBehaviour {

	public Rigidbody2D rigid;
	public AutoRotate rotate;

	public Player player;

	private float t;
	private float tLancado;

	// Use this for initialization
	void Start () {
		rigid.AddForce (new Vector2 (15, 7), ForceMode2D.Impulse);

		tLancado = Time.time;

		if (player.iraViking) {
			transform.localScale = Vector3.one * 1.5f;
		}

		Invoke ("ReturnToPlayer", 2.5f);

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void ReturnToPlayer () {
		Debug.Log ("retornou");
		player.ReturnAxe ();
		Destroy (gameObject);
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "FloorCol") {

			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 230));
			rigid.isKinematic = true;
			rigid.Sleep ();
			rotate.stop = true;

			transform.parent = other.transform;

			Recursos.Instancia.hitFumaca.transform.position = transform.position;
			Recursos.Instancia.hitFumaca.Play (true);
		}

		if ((other.tag == "Inimigo") && (player.iraViking)) {
			player.CastThunder (transform.position.x + 2);
		}

		// The one-second delay keeps the axe from returning on the contact it makes with the
		// player as it is thrown.
		if ((other.tag == "Player") && (Time.time > tLancado + 1f)) {
			ReturnToPlayer ();
		}

		
	}
}
