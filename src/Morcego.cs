using UnityEngine;
using System.Collections;

/// <summary>
/// Bat enemy. Gameplay places it off screen to the right and hands it the player and the gameplay.
/// It flies left, strikes the player once on contact, dies to the hero's attacks and skills for 1–2
/// coins, is pulled into the black hole, and is destroyed once off screen to the left.
/// </summary>
public class Morcego : MonoBehaviour {

	public Player player;
	public Gameplay gameplay;

	private bool atacou;
	private bool morreu;
	private bool sendoSugado;

	private float t;

	private Vector3 oldPos;
	private Vector3 buracoPos = new Vector3(4,3,0);

	void Start () {
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioSonar);
	}

	void Update () {
		if(sendoSugado)
		{
			// The same pull as the skeletons': to (4,3,0), shrinking to nothing in 0.5s.
			t += Time.deltaTime * 2;
			transform.position = Vector3.Lerp(oldPos, buracoPos, t);
			transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, t);
		}
		else if(transform.position.x > -15)
		{
			transform.Translate(Vector3.left * Time.deltaTime * 8);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Morrer()
	{
		morreu = true;
		atacou = true;
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMorcego);
		Recursos.Instancia.hitFumaca.transform.position = transform.position;
		Recursos.Instancia.hitFumaca.Emit(10);

		// The int overload of Random.Range excludes the max: 1 or 2 coins.
		int randMoedas = Random.Range(1,3);
		Recursos.Instancia.EfeitoMoedas(randMoedas,transform.position);
		GameCore.Instancia.AddMoedas(randMoedas);
		gameplay.updateCoins();
		Destroy(gameObject);
	}

	IEnumerator Sugado()
	{
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMorcego);
		int randMoedas = Random.Range(1,3);
		oldPos = transform.position;
		atacou = true;
		morreu = true;
		sendoSugado = true;
		// Coins are paid once the 0.5s pull has finished.
		yield return new WaitForSeconds(0.5f);
		Recursos.Instancia.EfeitoMoedas(randMoedas,transform.position);
		GameCore.Instancia.AddMoedas(randMoedas);
		gameplay.updateCoins();
		Destroy(gameObject);
	}

	/// <summary>
	/// The hero's attack and skill tags; any one of them kills a bat at once.
	/// </summary>
	bool AtaqueDoHeroi(string tag)
	{
		return tag == "AtkEspada" || tag == "AtkEspada2" || tag == "SkillEspada" || tag == "SkillGuilhotinaG"
			|| tag == "AtkCajado" || tag == "AtkCajado2" || tag == "SkillCajado" || tag == "AtkArco"
			|| tag == "SkillCanhao" || tag == "AtkPistola" || tag == "SkillThunder";
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player" && !atacou)
		{
			atacou = true;
			player.Hit(transform.position);
		}

		if(!morreu)
		{
			if(other.tag == "buracoNegro")
			{
				StartCoroutine(Sugado());
			}
			else if(AtaqueDoHeroi(other.tag))
			{
				Morrer();
			}
		}
	}

	void OnParticleCollision(GameObject other)
	{
		if(!morreu && AtaqueDoHeroi(other.tag))
		{
			Morrer();
		}
	}
}
