/*
 * Drives one skeleton enemy. Update enables its trigger once it moves left of x 9, plays the idle
 * clip, and clears the attack state when the clip ends. Trigger and particle callbacks either
 * strike the player once or start a death. Morrer plays the death clip, pays 1 to 3 coins and
 * destroys the object after a second. Sugado pulls the skeleton into a fixed point over half a
 * second and pays 1 to 4 coins. Every path shares the morreu and atacou flags, so a dead skeleton
 * stops reacting to hits and to the player.
 */
using UnityEngine;
using System.Collections;

public class Esqueleto : MonoBehaviour {

	public Animation anim;

	public Rigidbody2D _rigidbody;
	
	/// <summary>
	/// Time at which the current attack clip ends, set from the clip length when the player is
	/// struck.
	/// </summary>
	private float cd;

	/// <summary>
	/// atacando is true while the attack clip plays. atacou stays true after the first strike or
	/// any death, so the player is hit at most once. morreu blocks all further damage handling.
	/// </summary>
	private bool atacando;
	private bool atacou;
	private bool morreu;

	private bool sendoSugado;

	/// <summary>
	/// Interpolation factor for the pull toward buracoPos. It grows by 2 per second, so after 0.25
	/// s it is 0.5: halfway there, at half scale.
	/// </summary>
	private float t;

	public Collider2D col2D;
	public Collider col;

	public ParticleSystem slash;

	/// <summary>
	/// Each arrow hit removes one point, so two arrows kill; every other damaging tag kills at
	/// once.
	/// </summary>
	private int hp = 2;

	private Vector3 oldPos;
	private Vector3 buracoPos = new Vector3(4,3,0);

	void Start () {
		// Plays the attack clip at 1.5 times its normal speed.
		anim["ataqueCavaleiro1"].speed *= 1.5f;
		// The trigger stays off until Update sees the skeleton left of x 9, so it collides with
		// nothing while it is further right.
		col2D.enabled = false;
		if(Gameplay.Instancia.bossAtivo == true)
		{
			this.gameObject.SetActive(false);
		}

	}

	void Update () {

		// This branch fires only once. After the collider is on, later frames fall through to the
		// branches below.
		if(transform.position.x < 9 && !col2D.enabled && !morreu)
		{
			col2D.enabled = true;
		}
		else if(sendoSugado)
		{
			t += Time.deltaTime * 2;
			// Lerp clamps t at 1, so after half a second the skeleton sits at buracoPos with zero
			// scale, matching the wait in Sugado.
			transform.position = Vector3.Lerp(oldPos, buracoPos, t); 
			transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, t);
		}
		else if(!atacando && !morreu)
		{
			anim.Play("parado");
		}


		else if(cd < Time.time)
		{
			atacando = false;
		}


		
	}


	IEnumerator Morrer()
	{

		// Destruction is scheduled first. Everything down to the single yield runs at once, inside
		// the StartCoroutine call.
		Destroy(this.gameObject, 1);
		col2D.enabled = false;
		col.enabled = false;
		anim.Stop();
		
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEsqueleto);

		anim.Play("morrendo");

		// The integer Random.Range excludes its upper bound, giving 1 to 3 coins.
		int randMoedas = Random.Range(1,4);
		Recursos.Instancia.EfeitoMoedas(randMoedas,this.transform.position);
		GameCore.Instancia.AddMoedas(randMoedas);
		
		// These flags are set before StartCoroutine returns, so the caller's later checks already
		// see the skeleton as dead.
		morreu = true;
		atacou = true;

		Gameplay.Instancia.updateCoins();
		yield return null;
	}

	IEnumerator Sugado()
	{
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMorcego);
		// Gives 1 to 4 coins, one more than a normal death can give.
		int randMoedas = Random.Range(1,5);
		oldPos = transform.position;
		// Detached so that a moving parent no longer carries it while Update lerps it from oldPos.
		transform.parent = null;
		atacou = true;
		morreu = true;
		// Update's sendoSugado branch now owns movement, and morreu blocks any further hits.
		sendoSugado = true;
		anim.Stop();
		yield return new WaitForSeconds(0.5f);
		// Coins spawn after the half-second pull, at the skeleton's final position.
		Recursos.Instancia.EfeitoMoedas(randMoedas,this.transform.position);
		GameCore.Instancia.AddMoedas(randMoedas);
		Gameplay.Instancia.updateCoins();
		Destroy(this.gameObject);
		
	}


	void OnTriggerEnter2D (Collider2D other) 
	{
		if(other.tag == "Player" && !atacou)
		{
			cd = Time.time + anim["ataqueCavaleiro1"].length;
			
			anim.Stop();
			// The player receives the skeleton's position through a Hit message.
			other.SendMessage("Hit", transform.position);
			slash.Emit(1);

			atacou = true;

			anim.Play("ataqueCavaleiro1");
			
			atacando = true;
		}

		if(!morreu)
		{
			// Sword hits place the effect at the skeleton's own position. The other weapons use
			// the attacker's height.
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

				// Example: hp goes from 2 to 1 on the first arrow and from 1 to 0 on the second,
				// which starts Morrer.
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

			if(other.tag == "SkillThunder")
			{
				StartCoroutine("Morrer");

				Recursos.Instancia.hitThunderChao.transform.position = new Vector3(transform.position.x,other.transform.position.y,transform.position.z);

				Recursos.Instancia.hitThunderChao.Play();
			}

		}
	}

	
	/// <summary>
	/// Particle hits follow the trigger rules, except that the buracoNegro, SkillGuilhotinaG and
	/// SkillThunder tags are not handled here.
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
