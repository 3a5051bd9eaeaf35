/*
 * Runs a boss enemy as a state machine stepped in Update. Reset places it off-screen in chegando.
 * It then flies right past x 30, reappears at (20,2,0) and glides left to the hover point to wait
 * in esperando. From there a random pick among four actions leads through a prepare state and a
 * coroutine, which ends back in esperando or voltando. Trigger and particle hits lower hp, and
 * Update starts Morre at zero hp; Morre pays coins, raises nivel and multiplicador and deactivates
 * the object. If stayTime runs out while it waits, VaiEmbora flies it off instead. Start calls
 * Reset once.
 */
using System.Collections;
using UnityEngine;

public class Bruxa : MonoBehaviour
{
	/// <summary>
	/// Current health. Every hit handler subtracts from it, and only Update turns a value at or
	/// below zero into death.
	/// </summary>
	private int hp = 100;
	private int hpMax = 100;

	/// <summary>
	/// Scales spawn health in Reset and grows by 1.4 on each death, so the first fight has 50 hp
	/// and the next ceil(50 * 1.4) = 70.
	/// </summary>
	private float multiplicador = 1;

	/// <summary>
	/// Seconds after the last Reset before a waiting witch leaves. Reset raises it only above level
	/// 10; otherwise it keeps its current value.
	/// </summary>
	public int stayTime = 80;

	public ParticleSystem particulaCaveira;
	public ParticleSystem particulaVarinha;

	public Animation anim;

	public GameObject cranioPerto;
	public GameObject cranioLonge;

	/// <summary>
	/// Hover point the witch settles at after arriving. The wand attack lerps away from it and back
	/// to it.
	/// </summary>
	private Vector3 oldPos = new Vector3 (6f, 2f, 0f);
	public GameObject raioVarinha;
	public GameObject varinha;
	public GameObject cranio;

	/// <summary>
	/// Time after which esperando picks the next action. It is set 3 s after arrival and 6 s after
	/// each skull or wand attack.
	/// </summary>
	private float atackTime;

	public Estado estado;

	public int nivel = 1;

	/// <summary>
	/// The player's nivel adds to the damage of every hit.
	/// </summary>
	public Player perso;
	public ParticleSystem estrelas;

	public ParticleSystem EfeitoMorte;
	public GameUI gameUi;
	/// <summary>
	/// Time.time at the last Reset. Together with stayTime it decides when a waiting witch leaves.
	/// </summary>
	float tempoNasceu;
	public Collider2D col2D;

	public AudioSource _audio;
	public Renderer _renderer;

	/// <summary>
	/// Shared deadline for whichever prepare state is active: 2 s for the skulls and the wand, and
	/// the glance clip's length for the laugh.
	/// </summary>
	private float tempoJogaCaveira;

	/// <summary>
	/// Lerp bookkeeping for the wand move and the return flight. startTime and journeyLength are
	/// set when a move begins, and the fraction grows at one unit of distance per second.
	/// </summary>
	float distCovered;
	float fracJourney;
	float journeyLength = 0;
	float startTime;
	Vector3 lastPos;

	/// <summary>
	/// Halves the laugh clip speed. The flying loop goes on layer 2 and the action clips on layer
	/// 3, so in the legacy Animation blend an action clip takes priority over the flight loop while
	/// it plays.
	/// </summary>
	void Start ()
	{
		anim ["bruxaRizada"].speed *= .5f;

		anim ["voouBruxa2"].layer = 2;
		anim ["arremessandoCranio"].layer = 3;
		anim ["BruxaOlhando"].layer = 3;
		anim ["bruxaRizada"].layer = 3;
		anim ["bruxaVarinha"].layer = 3;
		anim ["carregandoCranio"].layer = 3;

		Reset ();
	}

	/// <summary>
	/// Prepares a new appearance. stayTime becomes 100 s for levels 11 to 15 and 120 s beyond. The
	/// collider stays off until the glide-in ends, so the witch cannot be hit while arriving, and
	/// the boss bar is refilled from the new hp.
	/// </summary>
	public void Reset ()
	{
		if (nivel > 10 && nivel <= 15)
			stayTime = 100;
		else if (nivel > 15)
			stayTime = 120;

		// Starts off-screen left with zero rotation, so the local-space Translate in chegando
		// moves along world +x.
		transform.position = new Vector3 (-17f, 4f, 8f);
		transform.rotation = Quaternion.Euler (Vector3.zero);
		estado = Estado.chegando;

		hp = Mathf.CeilToInt (50 * multiplicador);
		hpMax = hp;
		col2D.enabled = false;
		tempoNasceu = Time.time;
		estrelas.Play ();

		_audio.Play ();
		gameUi.bossHpLabel.text = "Boss Level " + nivel;
		gameUi.BossHpBarChange (hp, hpMax);
	}

	/// <summary>
	/// Throws the near skull. After a 0.5 s wind-up it hides the held skull; then, unless death
	/// happened during the wait, it spawns cranioPerto at the hover point rather than at the
	/// witch's current spot, and schedules the next action 6 s later.
	/// </summary>
	private IEnumerator Ataque1 ()
	{
		estado = Estado.atacando;
		anim.CrossFade ("arremessandoCranio");
		yield return new WaitForSeconds (0.5f);
		cranio.SetActive (false);
		particulaCaveira.gameObject.SetActive (false);
		// Morre can run during the wait. This check keeps a dead witch from throwing and from
		// overwriting the morreu state.
		if (estado == Estado.morreu) yield break;
		Instantiate (cranioPerto, new Vector3 (6f, 2f, 0f), Quaternion.identity);
		estado = Estado.esperando;
		atackTime = Time.time + 6;
	}

	/// <summary>
	/// Same sequence as Ataque1, but it spawns cranioLonge.
	/// </summary>
	private IEnumerator Ataque2 ()
	{
		estado = Estado.atacando;
		anim.CrossFade ("arremessandoCranio");
		yield return new WaitForSeconds (.5f);
		cranio.SetActive (false);
		particulaCaveira.gameObject.SetActive (false);
		if (estado == Estado.morreu) yield break;
		Instantiate (cranioLonge, new Vector3 (6f, 2f, 0f), Quaternion.identity);
		estado = Estado.esperando;
		atackTime = Time.time + 6;
	}

	/// <summary>
	/// Wand attack, entered once the preparaVarinha glide reaches lastPos. 1.4 s into the clip it
	/// spawns the lightning at x 0 at the witch's current height; 1.4 s later it hides the wand and
	/// starts the flight back.
	/// </summary>
	private IEnumerator Ataque3 ()
	{
		estado = Estado.atacando;
		anim.CrossFade ("bruxaVarinha");

		yield return new WaitForSeconds (1.4f);
		if (estado == Estado.morreu) yield break;

		Instantiate (raioVarinha, new Vector3 (0f, transform.position.y, 0f), Quaternion.identity);
		Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioThunder);

		yield return new WaitForSeconds (1.4f);
		
		varinha.SetActive (false);
		particulaVarinha.gameObject.SetActive (false);
		if (estado == Estado.morreu) yield break;

		// Records the return path from where the witch stands now to oldPos. The voltando branch
		// in Update lerps along it.
		startTime = Time.time;
		lastPos = transform.position;
		journeyLength = Vector3.Distance (lastPos, oldPos);
		Debug.Log(journeyLength);

		estado = Estado.voltando;
		atackTime = Time.time + 6;
	}

	/// <summary>
	/// Death sequence. StartCoroutine runs this body at once up to the first yield, so estado is
	/// already morreu when the next Update runs, and Morre is not started again. After the death
	/// clip it drops 5 to 9 coins, because an int upper bound of 10 is excluded. It then raises
	/// nivel for the next Reset and deactivates the object.
	/// </summary>
	private IEnumerator Morre ()
	{
		_audio.Stop ();

		estado = Estado.morreu;

		estrelas.Stop ();
		EfeitoMorte.Play ();

		// Raised here so the next Reset spawns a tougher witch.
		multiplicador *= 1.4f;

		Gameplay.Instancia.BossSaiu ();

		anim.Stop ();

		anim.Play ("morreu");

		Gameplay.Instancia.bossKilled++;
		// Time.timeScale gets halved, so the scaled WaitForSeconds below also lasts longer in real
		// time.
		StartCoroutine (CameraLenta ());

		yield return new WaitForSeconds (anim ["morreu"].length);

		int randMoedas = UnityEngine.Random.Range (5, 10);
		Recursos.Instancia.EfeitoMoedas (randMoedas, transform.position);
		Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioMorteBoss);

		GameCore.Instancia.AddMoedas (randMoedas, false);
		nivel++;
		gameObject.SetActive (false);
		Gameplay.Instancia.updateCoins ();
	}

	/// <summary>
	/// Leaving sequence, started from Update when stayTime runs out. State vai freezes the movement
	/// in Update for 0.875 s while the exit clip plays with the collider off. Then vaiEmbora makes
	/// Update fly the witch right until x 30 and deactivate it.
	/// </summary>
	public IEnumerator VaiEmbora ()
	{
		Debug.Log ("------- chegou estado vai");

		estado = Estado.vai;
		Gameplay.Instancia.BossSaiu ();

		anim.Stop ();
		anim.CrossFade ("vaiEmbora");
		col2D.enabled = false;

		Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.risadaBruxa);

		yield return new WaitForSeconds (.875f);

		estado = Estado.vaiEmbora;

		Debug.Log ("------- chegou estado vaiembora");
	}

	/// <summary>
	/// Laugh action: the collider is off for the clip's length, so no hits land. It returns to
	/// esperando without moving atackTime, so the next action can be picked on the following frame.
	/// </summary>
	public IEnumerator Risada ()
	{
		estado = Estado.atacando;
		anim.CrossFade ("bruxaRizada");
		col2D.enabled = false;

		Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.risadaBruxa);
		yield return new WaitForSeconds (anim ["bruxaRizada"].length);

		col2D.enabled = true;

		estado = Estado.esperando;
	}

	/// <summary>
	/// Steps the state machine once per frame. The timeout check comes first but only acts in
	/// esperando, so an attack in progress finishes before the witch leaves. The death check
	/// follows and returns, so no movement runs in the frame Morre starts.
	/// </summary>
	void Update ()
	{
		if (tempoNasceu + stayTime < Time.time && estado != Estado.morreu && estado != Estado.vai) {
			if (estado == Estado.esperando) {
				StartCoroutine (VaiEmbora ());
			}
		}
		if (hp <= 0 && estado != Estado.morreu) {
			StartCoroutine (Morre ());
			return;
		} else if (estado == Estado.vaiEmbora) {
			// Flies right at 15 units per second and deactivates past x 30.
			if (transform.position.x < 30) {
				transform.Translate (Vector3.right * Time.deltaTime * 15f);
				anim.CrossFade ("voouBruxa2");
			} else {
				gameObject.SetActive (false);	
			}
		} else if (estado != Estado.vai) {
			// vai is excluded, so nothing moves during the 0.875 s exit pause.
			if (estado == Estado.chegando) {
				anim.CrossFade ("voouBruxa2");
				transform.Translate (Vector3.right * Time.deltaTime * 15f);
				// From x -17 at 15 units per second this takes about 3.1 s. The jump to (20,2,0)
				// puts the witch at hover height for the glide in.
				if (transform.position.x > 30) {
					estado = Estado.aparecendo;
					transform.position = new Vector3 (20f, 2f, 0f);		
					transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
				}
			} else if (estado == Estado.aparecendo) {
				anim.CrossFade ("voouBruxa2");
				// At 5 units per second, x 20 to 6 takes about 2.8 s. Only then is the collider
				// enabled and the first action scheduled, 3 s later.
				transform.Translate (Vector3.left * Time.deltaTime * 5);
				if (transform.position.x <= 6f) {
					estado = Estado.esperando;
					atackTime = Time.time + 3;
					col2D.enabled = true;
				}
			} else if (estado == Estado.esperando) {
				anim.CrossFade ("voouBruxa2");
				if (Time.time > atackTime) {
					// The int Random.Range excludes 4, so 0 to 3 each have a one in four chance.
					int a = UnityEngine.Random.Range (0, 4);
					if (a == 0) {
						estado = Estado.preparaCaveira;
						anim.CrossFade ("carregandoCranio");
						cranio.SetActive (true);
						particulaCaveira.gameObject.SetActive (true);
						tempoJogaCaveira = Time.time + 2;
					} else if (a == 1) {
						estado = Estado.preparaCaveiraLonge;
						anim.CrossFade ("carregandoCranio");
						cranio.SetActive (true);
						particulaCaveira.gameObject.SetActive (true);
						tempoJogaCaveira = Time.time + 2;
					} else if (a == 2) {
						estado = Estado.preparaVarinha;
						varinha.SetActive (true);
						particulaVarinha.gameObject.SetActive (true);
						tempoJogaCaveira = Time.time + 2;

						startTime = Time.time;
						// The int Random.Range(-1, 1) yields only -1 or 0, so the target height is
						// 1 or 2, and journeyLength from oldPos is 1 or 0.
						lastPos = new Vector3 (6f, 2 + Random.Range (-1, 1), 0);
						journeyLength = Vector3.Distance (oldPos, lastPos);
					} else if (a == 3) {
						estado = Estado.preparaRisada;
						anim.Play ("BruxaOlhando");

						// The laugh waits for the glance clip to finish before Risada starts.
						tempoJogaCaveira = anim ["BruxaOlhando"].length + Time.time;
					}
				}
			} else if (estado == Estado.preparaCaveira) {
				if (tempoJogaCaveira > Time.time) {
					anim.CrossFade ("carregandoCranio");
					return;
				}
				StartCoroutine (Ataque1 ());
			} else if (estado == Estado.preparaRisada) {
				if (tempoJogaCaveira > Time.time) {
					return;
				}
				StartCoroutine (Risada ());
			} else if (estado == Estado.preparaCaveiraLonge) {
				if (tempoJogaCaveira > Time.time) {
					anim.CrossFade ("carregandoCranio");
					return;
				}
				StartCoroutine (Ataque2 ());
			} else if (estado == Estado.preparaVarinha) {
				// Elapsed seconds times a speed of 1, divided by the path length, gives the lerp
				// fraction. Vector3.Lerp clamps it, so past 1 the witch holds at lastPos.
				distCovered = (Time.time - startTime) * 1;
				fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (oldPos, lastPos, fracJourney);
				anim.CrossFade ("voouBruxa2");
				// Ataque3 starts only when the target is reached and the 2 s wand charge has also
				// elapsed.
				if (Vector3.Distance (transform.position, lastPos) < 0.1f && tempoJogaCaveira < Time.time) {
					StartCoroutine (Ataque3 ());
				}
			} else if (estado == Estado.voltando) {
				distCovered = (Time.time - startTime) * 1;
				fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (lastPos, oldPos, fracJourney);
				anim.CrossFade ("voouBruxa2");
				// Coming within 0.1 of oldPos ends the return. Ataque3 has already set atackTime 6
				// s ahead.
				if (Vector3.Distance (transform.position, oldPos) < .1f) {
					estado = Estado.esperando;
				}
			}
		}
	}

	/// <summary>
	/// Flashes the material black and fades it back to white at 6 per second, stopping once red
	/// reaches 1, about a sixth of a second later. Each hit starts its own copy.
	/// </summary>
	private IEnumerator HitEffect ()
	{
		_renderer.material.SetColor ("_Color", Color.black);

		float t=0;

		while (_renderer.material.color.r < 1) {
			Color cLerp = new Color (t, t, t); 
			t += Time.deltaTime * 6;
			_renderer.material.SetColor ("_Color", cLerp);
			yield return null;
		}
	}

	/// <summary>
	/// Halves the time scale for 0.3 s of scaled time, about 0.6 s of real time from a scale of 1.
	/// It then sets the scale to 1 rather than restoring the earlier value.
	/// </summary>
	private IEnumerator CameraLenta ()
	{
		Time.timeScale *= 0.5f;
		yield return new WaitForSeconds (0.3f);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Applies a hit by tag. Damage is a per-tag base plus the player's level minus one, so an
	/// AtkEspada hit at player level 3 removes 6 + 2 = 8. Each branch also places a hit effect,
	/// starts the flash and updates the boss bar. hp may go negative; Update handles the death.
	/// </summary>
	private void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "SkillGuilhotinaG") {
			// Range(0, 101) gives 0 to 100, so 5 of 101 values make this an instant kill that sets
			// hp to exactly 0.
			int a = UnityEngine.Random.Range (0, 101);
			if (a < 5) {
				hp -= hp;
				Recursos.Instancia.hitEspada.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
				Recursos.Instancia.hitEspada.Emit (1);
			} else {
				hp -= (10 + (perso.nivel - 1));
				Recursos.Instancia.hitEspada.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
				Recursos.Instancia.hitEspada.Emit (1);
			}
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioEspadaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkEspada") {
			hp -= (6 + (perso.nivel - 1));
			Recursos.Instancia.hitEspada.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitEspada.Emit (1);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioEspadaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkEspada2") {
			hp -= (8 + (perso.nivel - 1));
			Recursos.Instancia.hitEspada.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitEspada.Emit (1);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioEspadaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "SkillEspada") {
			hp -= (15 + (perso.nivel - 1));
			Recursos.Instancia.hitEspada.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitEspada.Emit (1);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioEspadaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkArco") {
			hp -= (1 + (perso.nivel - 1));
			Recursos.Instancia.hitArco.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitArco.Play (true);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioArcoHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkCajado" || other.tag == "buracoNegro") {
			hp -= (2 + (perso.nivel - 1));
			Recursos.Instancia.hitCajado.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCajado.Play (true);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioMagiaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkCajado2") {
			hp -= (4 + (perso.nivel - 1));
			Recursos.Instancia.hitCajado.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCajado.Play (true);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioMagiaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "SkillCajado") {
			hp -= (10 + (perso.nivel - 1));
			Recursos.Instancia.hitCajado.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCajado.Play (true);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioMagiaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkPistola") {
			hp -= (4 + (perso.nivel - 1));
			Recursos.Instancia.hitCanhao.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCanhao.Emit (10);			
			StartCoroutine (HitEffect ());
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "SkillCanhao") {
			hp -= (20 + (perso.nivel - 1));
			Recursos.Instancia.hitCanhao.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCanhao.Emit (15);			
			StartCoroutine (HitEffect ());
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "SkillThunder") {
			hp -= (20 + (perso.nivel - 1));
			Recursos.Instancia.hitThunderChao.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitThunderChao.Play ();			
			StartCoroutine (HitEffect ());
			gameUi.BossHpBarChange (hp, hpMax);
		}
	}

	/// <summary>
	/// Particle hits use the same damage table as the trigger handler, but without the guillotine,
	/// buracoNegro and thunder tags. SkillCajado here uses a base of 15 instead of 10.
	/// </summary>
	private void OnParticleCollision (GameObject other)
	{
		if (other.tag == "AtkEspada") {
			hp -= (6 + (perso.nivel - 1));
			Recursos.Instancia.hitEspada.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitEspada.Emit (1);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioEspadaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkEspada2") {
			hp -= (8 + (perso.nivel - 1));
			Recursos.Instancia.hitEspada.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitEspada.Emit (1);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioEspadaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "SkillEspada") {
			hp -= (15 + (perso.nivel - 1));
			Recursos.Instancia.hitEspada.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitEspada.Emit (1);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioEspadaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkArco") {
			hp -= (1 + (perso.nivel - 1));
			Recursos.Instancia.hitArco.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitArco.Play (true);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioArcoHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkCajado") {
			hp -= (2 + (perso.nivel - 1));
			Recursos.Instancia.hitCajado.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCajado.Play (true);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioMagiaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkCajado2") {
			hp -= (4 + (perso.nivel - 1));
			Recursos.Instancia.hitCajado.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCajado.Play (true);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioMagiaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "SkillCajado") {
			hp -= (15 + (perso.nivel - 1));
			Recursos.Instancia.hitCajado.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCajado.Play (true);
			StartCoroutine (HitEffect ());
			Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioMagiaHit);
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "AtkPistola") {
			hp -= (4 + (perso.nivel - 1));
			Recursos.Instancia.hitCanhao.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCanhao.Emit (10);			
			StartCoroutine (HitEffect ());
			gameUi.BossHpBarChange (hp, hpMax);
		} else if (other.tag == "SkillCanhao") {
			hp -= (20 + (perso.nivel - 1));
			Recursos.Instancia.hitCanhao.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
			Recursos.Instancia.hitCanhao.Emit (15);			
			StartCoroutine (HitEffect ());
			gameUi.BossHpBarChange (hp, hpMax);
		} 
	}

	/// <summary>
	/// States read by Update. The usual path is chegando, aparecendo, esperando, a prepare state,
	/// then atacando or voltando and back to esperando. It ends in morreu, or in vai followed by
	/// vaiEmbora.
	/// </summary>
	public enum Estado
	{
		chegando,
		aparecendo,
		esperando,
		atacando,
		preparaCaveira,
		preparaCaveiraLonge,
		preparaVarinha,
		preparaRisada,
		movendo,
		voltando,
		morreu,
		vaiEmbora,
		vai
	}
}
