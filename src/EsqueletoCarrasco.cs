/*
 * Runs one executioner skeleton enemy. Its trigger switches on when it passes left of x 9. It then
 * plays idleCarrasco until it touches the player, strikes once with the carrasco clip, and returns
 * to idle when that clip's time runs out. A weapon hit starts Morrer, which plays the death clip,
 * pays 1 to 3 coins and destroys it a second later. Contact with the black hole starts Sugado,
 * which shrinks it into a fixed point and pays 1 to 4 coins. The atacou and morreu flags, shared
 * by every path, stop it from striking or dying again.
 */
using UnityEngine;
using System.Collections;

public class EsqueletoCarrasco : MonoBehaviour {

	public Animation anim;

	public Rigidbody2D _rigidbody;
	
	public Collider2D col2D;
	public Collider col;

	/// <summary>
	/// End time of the carrasco clip, read by Update to leave the attacking state.
	/// </summary>
	private float cd;

	private bool atacando;
	/// <summary>
	/// Set on the first strike and on death. After it is set, the player branch in OnTriggerEnter2D
	/// never runs again.
	/// </summary>
	private bool atacou;
	private bool morreu;

	private bool sendoSugado;

	/// <summary>
	/// Grows by 2 per second during the pull. At 0.4 s it is 0.8: 80 percent of the way to
	/// buracoPos, at 0.2 scale.
	/// </summary>
	private float t;

	/// <summary>
	/// Two AtkArco hits are needed; any other damaging tag kills at once.
	/// </summary>
	private int hp = 2;

	private Vector3 oldPos;
	/// <summary>
	/// Fixed world point the enemy is drawn into.
	/// </summary>
	private Vector3 buracoPos = new Vector3(4,3,0);

	void Start () {
		// Kept off until the enemy is left of x 9, so it cannot be hit or touch the player while
		// further right.
		col2D.enabled = false;
		// With a boss active, this enemy is deactivated as soon as it starts.
		if(Gameplay.Instancia.bossAtivo == true)
		{
			this.gameObject.SetActive(false);
		}

	}

	void Update () {

		// The collider is enabled only once. After that, frames take the later branches.
		if(transform.position.x < 9 && !col2D.enabled && !morreu)
		{
			col2D.enabled = true;
		}
		else if(sendoSugado)
		{
			// Lerp clamps t at 1, so the pull finishes exactly when the 0.5 s wait in Sugado ends.
			t += Time.deltaTime * 2;
			transform.position = Vector3.Lerp(oldPos, buracoPos, t); 
			transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, t);
		}
		else if(!atacando && !morreu)
		{
			anim.Play("idleCarrasco");
		}

		else if(cd < Time.time)
		{
			atacando = false;
		}


		
	}


	IEnumerator Morrer()
	{
		// Destruction is delayed one second so the death clip can play. The colliders are disabled
		// so no more hits arrive meanwhile.
		Destroy(this.gameObject, 1);
		col2D.enabled = false;
		col.enabled = false;
		anim.Stop();
		
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEsqueleto);

		anim.Play("morrendo");

		// The upper bound is exclusive: 1, 2 or 3 coins.
		int randMoedas = Random.Range(1,4);
		Recursos.Instancia.EfeitoMoedas(randMoedas,this.transform.position);
		GameCore.Instancia.AddMoedas(randMoedas);

		// The coroutine runs synchronously to its yield, so morreu is true by the time
		// OnTriggerEnter2D continues.
		morreu = true;
		atacou = true;

		Gameplay.Instancia.updateCoins();
		yield return null;
	}

	IEnumerator Sugado()
	{
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMorcego);
		// Gives 1 to 4 coins, decided before the pull starts.
		int randMoedas = Random.Range(1,5);
		oldPos = transform.position;
		// Unparented so the world-space lerp in Update is not offset by a parent's movement.
		transform.parent = null;
		atacou = true;
		morreu = true;
		sendoSugado = true;
		anim.Stop();
		// Matches the time Update needs for t to reach 1 at 2 per second.
		yield return new WaitForSeconds(0.5f);
		Recursos.Instancia.EfeitoMoedas(randMoedas,this.transform.position);
		GameCore.Instancia.AddMoedas(randMoedas);
		Gameplay.Instancia.updateCoins();
		Destroy(this.gameObject);
		
	}


	void OnTriggerEnter2D (Collider2D other) 
	{
		if(other.tag == "Player" && !atacou)
		{
			// cd is this moment plus the carrasco clip length.
			cd = Time.time + anim["carrasco"].length;
			
			anim.Stop();
			other.SendMessage("Hit", transform.position);
			
			atacou = true;
			
			anim.Play("carrasco");
			
			atacando = true;
		}

		if(!morreu)
		{

			// Sword effects use this enemy's own position; the other weapons take the attacker's
			// y.
			if(other.tag == "AtkEspada" || other.tag == "AtkEspada2" || other.tag == "SkillEspada" || other.tag == "SkillGuilhotinaG")
			{
						
				StartCoroutine("Morrer");

				Recursos.Instancia.hitEspada.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z);

				Recursos.Instancia.hitEspada.Emit(1);
		
				Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
			}
			else if(other.tag == "buracoNegro")
			{
				StartCoroutine("Sugado");
			}
			else if(other.tag == "AtkCajado" || other.tag == "AtkCajado2" || other.tag == "SkillCajado")
			{
				StartCoroutine("Morrer");

				Recursos.Instancia.hitCajado.transform.position = new Vector3(transform.position.x,other.transform.position.y,transform.position.z);

				Recursos.Instancia.hitCajado.Play(true);
		
				Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagiaHit);
			}
			else if(other.tag == "AtkArco")
			{
				hp--;
				Recursos.Instancia.hitArco.transform.position = new Vector3(transform.position.x,other.transform.position.y,transform.position.z);

				Recursos.Instancia.hitArco.Play(true);
		
				Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioArcoHit);

				// hp starts at 2: the first arrow leaves 1, and the second reaches 0 and starts
				// Morrer.
				if(hp <= 0)
				{
					StartCoroutine("Morrer");	
				}
			}
			else if(other.tag == "SkillCanhao" || other.tag == "AtkPistola")
			{
				StartCoroutine("Morrer");

				Recursos.Instancia.hitCanhao.transform.position = new Vector3(transform.position.x,other.transform.position.y,transform.position.z);

				Recursos.Instancia.hitCanhao.Emit(10);
			}

			// A separate check after the chain; a single tag can match only one case.
			if(other.tag == "SkillThunder")
			{
				StartCoroutine("Morrer");

				Recursos.Instancia.hitThunderChao.transform.position = new Vector3(transform.position.x,other.transform.position.y,transform.position.z);

				Recursos.Instancia.hitThunderChao.Play();
			}
		}
	}

	/// <summary>
	/// Particle hits reuse the trigger damage rules but ignore buracoNegro, SkillGuilhotinaG and
	/// SkillThunder.
	/// </summary>
	void OnParticleCollision (GameObject other) {
		if(!morreu)
		{

			if(other.tag == "AtkEspada" || other.tag == "AtkEspada2" || other.tag == "SkillEspada")
			{
				StartCoroutine("Morrer");
				Recursos.Instancia.hitEspada.transform.position = new Vector3(transform.position.x,other.transform.position.y,transform.position.z);

				Recursos.Instancia.hitEspada.Emit(1);
		
				Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
			}

			if(other.tag == "AtkCajado" || other.tag == "AtkCajado2" || other.tag == "SkillCajado")
			{
				StartCoroutine("Morrer");

				Recursos.Instancia.hitCajado.transform.position = new Vector3(transform.position.x,other.transform.position.y,transform.position.z);

				Recursos.Instancia.hitCajado.Play(true);
		
				Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagiaHit);
			}
			else if(other.tag == "AtkArco")
			{
				hp--;
				Recursos.Instancia.hitArco.transform.position = new Vector3(transform.position.x,other.transform.position.y,transform.position.z);

				Recursos.Instancia.hitArco.Play(true);
		
				Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioArcoHit);

				if(hp <= 0)
				{
					StartCoroutine("Morrer");	
				}
			}
			else if(other.tag == "SkillCanhao" || other.tag == "AtkPistola")
			{
				StartCoroutine("Morrer");

				Recursos.Instancia.hitCanhao.transform.position = new Vector3(transform.position.x,other.transform.position.y,transform.position.z);

				Recursos.Instancia.hitCanhao.Emit(10);
			}

		}
	}


}
