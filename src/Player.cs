/*
 * Drives the player character of a side-scrolling runner. Awake sets animation layers and starting
 * stats from GameCore. Update reads keys, regenerates mana, tracks the second skill's cooldown and
 * starts death, while FixedUpdate ground-checks and passes the buffered jump to Move. Tagged
 * pickups in OnTriggerEnter2D switch, upgrade or level up the class held in classe and
 * classeAtual, and that class chooses what Atack, Habilidade1 and Habilidade2 start. Most skill
 * coroutines share one pattern: slow time to 0.2, set inSkill, tint gamePlay.matGeral, then
 * restore and spawn their effect.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Also reads and writes the shared Gameplay.Instancia, GameCore.Instancia and Recursos.Instancia
/// singletons, and the gamePlay and gameUI references set on the component.
/// </summary>
public class Player : MonoBehaviour {

	[SerializeField]
	private float maxSpeed = 10f;				// The fastest the player can travel in the x axis.
	[SerializeField]
	private float jumpForce = 600f;			// Amount of force added when the player jumps.
	private bool jumping;
	private bool jumped;
	/// <summary>
	/// Set when a jump starts while airborne and cleared on landing, so Move allows one extra jump
	/// in the air between landings.
	/// </summary>
	private bool doubleJump;
	[SerializeField]
	private LayerMask whatIsGround;			// A mask determining what is ground to the character
	 /// <summary>
	 /// Filled in Awake from a child named "GroundCheck"; FixedUpdate reads its position every
	 /// step, so that child must exist.
	 /// </summary>
	 private Transform groundCheck;			// A position marking where to check if the player is grounded.
	private float groundedRadius = 0.2f;
	[SerializeField]
	private bool grounded;			// Whether or not the player is grounded.
	/// <summary>
	/// A Time.time timestamp: Atack and TiroPirata only act once Time.time has passed it. Each
	/// attack sets it to now plus the clip length, so both kinds of attack share one cooldown.
	/// </summary>
	float atackCd;
	/// <summary>
	/// The initial values of hp, hpTotal, mana and manaTotal are overwritten in Awake with 4 plus
	/// the starting level.
	/// </summary>
	public int hp=5;
	int hpTotal=5;
	int mana=5;
	int manaTotal=5;
	public Animation anim;

	public GameObject campones; 
	public GameObject arqueiro1;
	public GameObject arqueiro2;
	public GameObject guerreiro1;
	public GameObject guerreiro2;
	public GameObject mago1;
	public GameObject mago2;
	public GameObject pirata1;
	public GameObject pirata2;
	public GameObject canhao;
	public GameObject headsman;
	public GameObject blackguard;
	public GameObject viking ;
	public GameObject vikingKing ;
	public GameObject machado1 ;
	public GameObject machado2_D ;
	public GameObject machado2_E ;

	public ParticleSystem fumaca;
	public ParticleSystem espada;
	public ParticleSystem espada2 ;
	public ParticleSystem garfo ;
	public ParticleSystem hit2;

	/// <summary>
	/// Seconds between casts of Habilidade2. Awake sets it to 20 with the MasterRing and to 30
	/// otherwise, and Update divides by it to fill the skill bar.
	/// </summary>
	int especialDelay=30;

	public GameObject guilhotinaPequena ;
	public GameObject guilhotinaGrande ;
	public ChargingSkillEffect chargeEffect ;

	public ParticleSystem espadaPirata;
	public ParticleSystem angelParticles;
	public ParticleSystem hpPotionEff ;
	public ParticleSystem manaPotionEff ;

	public GameObject colEspada ;
	public GameObject colEspada2 ;
	public GameObject colBardiche ;
	public GameObject colLanca ;
	public GameObject colEspadaPirata;


	public GameObject skillThunder ;
	public GameObject magia  ;
	public GameObject magia2  ;
	public GameObject flecha ;
	public GameObject flecha2 ;
	public GameObject skillGuerreiro ;
	public GameObject skillMago ;
	public GameObject machadoTipo1  ;
	public GameObject machadoTipo2  ;
	public GameObject tiroPistola  ;
	public GameObject skillCanhao  ;


	/// <summary>
	/// Shots left for TiroPirata. Skill2Pirata sets it to 7, upgrading to PirateCaptain sets it to
	/// 0, and each shot takes one.
	/// </summary>
	int pirateAmmo;
public Gameplay gamePlay ;
	/// <summary>
	/// The class model that is active now; every class change deactivates it before the new model
	/// is assigned and shown.
	/// </summary>
	GameObject classeAtual;
	/// <summary>
	/// Cleared when Habilidade2 is cast and set again by Update once Time.time passes especialCd.
	/// </summary>
	bool canCastSkill2 = true;
	public int nivel=1;
	/// <summary>
	/// True during the charge phase of a skill. Move returns at once while it is set, and
	/// Habilidade1 and Habilidade2 refuse to cast.
	/// </summary>
	public bool inSkill;
	/// <summary>
	/// Set at the start of Morrer and cleared by Renascer; while it is set, Update skips all input
	/// and regeneration.
	/// </summary>
	bool morreu ;

	public GameUI gameUI;
	Classe classe;
	/// <summary>
	/// True for the 10 seconds of Skill2Guerreiro. Hit ignores damage, the Templar attack uses its
	/// other branch, and PodeMudarClasse refuses pickups.
	/// </summary>
	bool imunidade=false;
	/// <summary>
	/// True for the 10 seconds of the arrow rain in Skill2Arqueiro; it blocks class changes in
	/// PodeMudarClasse.
	/// </summary>
	bool chuvaDeFogo=false;
	bool dragoes = false ;
	/// <summary>
	/// True for the 10 seconds of Skill2VikingKing; it blocks class changes in PodeMudarClasse.
	/// </summary>
	public bool iraViking;
	public GameObject imunidadeObj;
	public ParticleSystem chuva;
	public ParticleSystem starfall;
	public GameObject buracoNegro;
	/// <summary>
	/// Time.time at which Habilidade2 becomes ready again. Update pushes it forward while the run
	/// is halted.
	/// </summary>
	float especialCd;
	/// <summary>
	/// Time.time at which the next mana point comes back. Habilidade1 and Update move it forward.
	/// </summary>
	float cdMana;
	/// <summary>
	/// Set by StartGame. Until then Atack does nothing and Move only cross-fades the idle clip
	/// "parado".
	/// </summary>
	bool comecou;
	/// <summary>
	/// Jump request buffered by Jump(). FixedUpdate passes it to Move and clears it, so one request
	/// gives at most one jump attempt in the next physics step.
	/// </summary>
	bool jump;

public AudioSource audioCorrida ;

public ParticleSystem levelup ;
public ParticleSystem leveluptexto ;
	public Rigidbody2D _rigidbody2D;
	public Renderer rendererBase;
	public Texture texBaseVivo;
	public Texture texBaseMorto;
	/// <summary>
	/// With legacy Animation, clips on higher layers take weight before lower ones. Running clips
	/// sit on layer 0, the jump on 1, attacks on 2 and skill poses on 3, so an attack shows over a
	/// jump and a skill pose over both. Each speed line multiplies the clip's current speed.
	/// </summary>
	void Awake () {		
		groundCheck = transform.Find("GroundCheck");		
		anim["pulo"].layer = 1 ;
		anim["campones"].layer = 2 ;
		anim["cavaleiro1"].layer = 2;
		anim["cavaleiro2"].layer = 2 ;
		anim["pirata"].layer = 2 ;
		anim["pirata"].speed *= 1.5f;
		anim["pirataTiro"].layer = 2 ;
		anim["pirataTiro"].speed *= 2;
		anim["canhao"].layer = 2 ;
		anim["carrasco1"].speed *= 1.3f;
		anim["especialArqueiro2"].layer = 3 ;
		anim["especialArqueiro2"].speed *= 3;
		anim["especialCavaleiro1"].layer = 3 ;
		anim["especialCavaleiro2"].layer = 3 ;
		anim["especialMago1"].layer = 3 ;
		anim["mago"].layer = 2 ;
		anim["mago"].speed *= 1.5f ;
		anim["arqueiro1"].layer = 2 ;
		anim["arqueiro2"].layer = 2 ;
		anim["corrida2"].wrapMode = WrapMode.Loop ;
		anim["corrida2"].speed *=1.5f ;
		anim["corrida2"].layer = 0 ;
		anim["corridaCarrasco"].speed *= 1.5f;
		anim["corridaCarrasco"].layer = 0 ;

		// Every run starts as the peasant model; classe is only assigned later, on a pickup or in
		// Renascer.
		classeAtual = campones;
		gameUI.ChangePortrait (classe);
		gameUI.labelLevel.text = "1";
		gameUI.labelCoins.text = GameCore.Instancia.coins.ToString();
 		// Only the start HUD is visible until StartGame swaps it for the game HUD.
 		gameUI._hudStart.gameObject.SetActive(true);
		gameUI._hudGame.gameObject.SetActive(false);
		gameUI._hudEnd.gameObject.SetActive(false);
		gameUI._hudPause.gameObject.SetActive(false);
		// 1 is the value the Update formula reaches when no cooldown remains, so the skill bar
		// starts full.
		gameUI.skill2Change(1);
		// Stats grow with the starting level. For example, with an initialLevel of 3, hp, hpTotal,
		// mana and manaTotal are all 7; with the FortitudeRing, hpTotal and hp become 12.
		nivel = GameCore.Instancia.initialLevel;
		hp = hpTotal = 4 + nivel;
		mana =  manaTotal = 4 + nivel;
		if (GameCore.Instancia.ringEquipped == "FortitudeRing") {
			hpTotal += 5 ;
			hp = hpTotal ;
		}
		if (GameCore.Instancia.ringEquipped == "MasterRing") {
			especialDelay = 20 ;
		} else {
			especialDelay = 30 ;
		}
		rendererBase.material.SetTexture("_MainTex", texBaseVivo);
	}

	/// <summary>
	/// The order of steps matters. comecou lets Move and Atack run, and anim.Stop clears the idle
	/// clip so Move's !anim.isPlaying check cross-fades into the running clip on the next physics
	/// step.
	/// </summary>
	public void StartGame(){
		comecou = true ;
		Gameplay.Instancia.Comecar ();
		audioCorrida.Play();
		anim.Stop ();
		gameUI._hudStart.gameObject.SetActive(false);
		gameUI._hudGame.gameObject.SetActive(true);
	}

	/// <summary>
	/// WaitForSeconds counts scaled time. Morrer holds timeScale at 0.3, so this one-second wait
	/// lasts about 3.3 real seconds, and the end HUD appears as time returns to normal.
	/// </summary>
	IEnumerator ShowHudEnd(){
		yield return new WaitForSeconds (1);
		gameUI._hudGame.gameObject.SetActive(false);
		gameUI._hudEnd.gameObject.SetActive(true);
	}

	/// <summary>
	/// Only records the request. The force is applied in FixedUpdate through Move, so the Jump key
	/// in Update and any external caller share the same path.
	/// </summary>
	public void Jump(){
		jump = true ;
	}

	/// <summary>
	/// Does nothing when GameCore has no mana potions. Otherwise it spends one, refills mana to
	/// manaTotal, and rereads the potion count from GameCore for the label after the save call.
	/// </summary>
	public void UseManaPotion(){
		if (GameCore.Instancia.manaPotion > 0) {
			GameCore.Instancia.SaveManaPotion (-1) ;
			manaPotionEff.Emit(20);
			mana = manaTotal;
			gameUI.manaBarChange (mana, manaTotal);
			gameUI.manaPotion.text = GameCore.Instancia.manaPotion.ToString();
		}
	}

	/// <summary>
	/// Same flow as UseManaPotion, but for hp and the hp potion count.
	/// </summary>
	public void UseHpPotion(){
		if (GameCore.Instancia.hpPotion > 0) {
			GameCore.Instancia.SaveHpPotion (-1) ;
			hpPotionEff.Emit(20);
			hp = hpTotal;
			gameUI.hpBarChange (hp, hpTotal);
			gameUI.hpPotion.text = GameCore.Instancia.hpPotion.ToString();
		}
	}

	void Update(){
		if (!morreu) {
			if (Input.GetButtonDown("Jump"))
			{
				Jump();
			}
			// Dying is triggered by hp at or below 0, or by falling below y = -0.7. Morrer sets
			// morreu before its first yield, so from the next frame this whole block is skipped
			// and the coroutine is not started again.
			if (hp <= 0 || transform.position.y < -0.7f) {
				StartCoroutine (Morrer ());
			}
			// Regenerates one mana point every 3 seconds, or every 2 with the SpiritRing. For
			// example, at mana 3 of 6 with cdMana already past at t = 10, mana becomes 4 and the
			// next point comes at t = 13.
			if (mana < manaTotal && cdMana < Time.time) {
				mana++;
				if (GameCore.Instancia.ringEquipped == "SpiritRing") {
					cdMana = Time.time + 2;
				} else {
					cdMana = Time.time + 3;
				}
				gameUI.manaBarChange (mana, manaTotal);
			}
			// The bar fills as 1 minus the remaining time over the delay. With a delay of 30 and
			// 12 seconds left, it shows 1 - 12/30 = 0.6. Once the time is up, the else branch
			// re-enables the skill.
			if (Time.time < especialCd && !canCastSkill2) {
				float x = especialCd - Time.time;
				x = 1 - x / especialDelay;
				gameUI.skill2Change (x);
			} else {
				canCastSkill2 = true;
			}
			// While Gameplay is not moving, both timestamps are pushed forward by the frame time,
			// so neither regeneration nor the cooldown advances during skill charges or other
			// halts.
			if (!Gameplay.Instancia.moving) {
				cdMana += Time.deltaTime;
				especialCd += Time.deltaTime;
			}

			// Both skills fire on key release. Q is also gated here on 5 mana and no running
			// skill, while W relies on Habilidade2's own check, which plays the error sound when
			// the skill is not ready.
			if (Input.GetKeyUp (KeyCode.W)) {
				Habilidade2 ();
			}
			if (Input.GetKeyUp (KeyCode.Q) && mana >= 5 && !inSkill) {
				Habilidade1 ();
			}
		}
	}

	/// <summary>
	/// Revives at (-4, 5) as a peasant with half hp and half mana. Integer division rounds down, so
	/// an hpTotal of 7 gives 3 hp.
	/// </summary>
	public void Renascer(){
		rendererBase.material.SetTexture("_MainTex", texBaseVivo);
		transform.position = new Vector3(-4,5,0) ;
		_rigidbody2D.Sleep ();
		_rigidbody2D.gravityScale = 3 ;
		morreu = false;
 		anim.Play ();
		audioCorrida.Play();
		// Plays the layer-3 pose over the running clip started just before it, as a revival
		// flourish.
		anim.Play("especialCavaleiro2") ;
		Gameplay.Instancia.moving = true ;
 		hp = hpTotal/2;
		mana = manaTotal/2;
		// classeAtual is deactivated before it is replaced, so only the peasant model stays
		// visible.
		classeAtual.SetActive(false);
		classeAtual = campones;
		classeAtual.SetActive (true);
		classe = Classe.Peasant;
		// The level-up burst is reused in white as the revival effect; LevelUp later sets its
		// color again per class.
		levelup.startColor = Color.white ;
		levelup.Emit(15);
		angelParticles.Play();
		gameUI._hudGame.gameObject.SetActive(true);
		gameUI._hudEnd.gameObject.SetActive(false);
		gameUI.hpBarChange (hp, hpTotal);
		gameUI.manaBarChange (mana, manaTotal);
		gameUI.ChangePortrait (classe);
	}

	/// <summary>
	/// Switches to the dead texture, sets morreu, stops the run, sends an active reaper or witch
	/// boss away, and shows the end HUD one second later.
	/// </summary>
	IEnumerator Morrer(){
		rendererBase.material.SetTexture("_MainTex", texBaseMorto);
		GameCore.Instancia.AddMoedas(0,true)
;		Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioMorte);
		// Must be set before any yield, because Update would otherwise start Morrer again on the
		// next frame while hp is still at or below 0.
		morreu = true ;
 		anim.Stop ();
audioCorrida.Stop();
 		anim.Play("morrendo") ;
		Gameplay.Instancia.moving = false ;
		gameUI._hudGame.gameObject.SetActive(false);
 		if (Gameplay.Instancia.bossAtivo) {
			if (Gameplay.Instancia.bossSelected == Gameplay.BossType.reaper) {
				StartCoroutine (Gameplay.Instancia.boss.VaiEmbora ());
			}
			if (Gameplay.Instancia.bossSelected == Gameplay.BossType.witch) {
				StartCoroutine (Gameplay.Instancia.bruxa.VaiEmbora ());
			}
		}
		StartCoroutine (ShowHudEnd());
		// Slow motion for one scaled second, which is about 3.3 real seconds at 0.3; afterwards
		// timeScale is put back to 1.
		Time.timeScale = 0.3f;
		yield return new WaitForSeconds(1);
		Time.timeScale = 1;

	}
	/// <summary>
	/// Costs 5 mana and dispatches on classe, with each base class and its upgrade sharing one
	/// coroutine. When there is not enough mana, or a skill is running, only the error sound plays.
	/// </summary>
	public void Habilidade1(){
		if (mana >= 5 && !inSkill) {
			if (classe == Classe.Warrior ||classe == Classe.Templar ) {
				StartCoroutine (SkillGuerreiro());
			} else if (classe == Classe.Sorcerer ||classe == Classe.Magician) {
				StartCoroutine (SkillMago ());
			}else if (classe == Classe.Archer|| classe == Classe.Crossbowman) {
				StartCoroutine (SkillArqueiro());
			}else if (classe == Classe.Pirate|| classe == Classe.PirateCaptain) {
				StartCoroutine (SkillPirata());
			}else if (classe == Classe.Headsman|| classe == Classe.Blackguard) {
				StartCoroutine (SkillCarrasco ());
			}else if (classe == Classe.Viking|| classe == Classe.VikingKing) {
				StartCoroutine (SkillViking());
			}
			mana -= 5;
			// Resets the regeneration timer, so the next mana point comes back 2 seconds after the
			// cast.
			cdMana = Time.time+2 ;
			gameUI.manaBarChange (mana, manaTotal);
		}else{
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioErro) ;
		}
	}

	/// <summary>
	/// Only the six upgraded classes have a coroutine here. Every accepted cast sets especialCd to
	/// now plus especialDelay and clears canCastSkill2 until Update sees that time pass.
	/// </summary>
	public void Habilidade2(){
		if (canCastSkill2  && !inSkill) {
			if (classe == Classe.Templar) {
				StartCoroutine (Skill2Guerreiro ());
			} else if (classe == Classe.Magician) {
				StartCoroutine (Skill2Mago ());
			} else if (classe == Classe.Crossbowman) {
				StartCoroutine (Skill2Arqueiro ());
			} else if (classe == Classe.PirateCaptain) {
				StartCoroutine (Skill2Pirata ());
			} else if (classe == Classe.Blackguard) {
				StartCoroutine (Skill2Carrasco ());
			} else if (classe == Classe.VikingKing) {
				StartCoroutine (Skill2VikingKing ());
			} 
			especialCd = Time.time + especialDelay;
			canCastSkill2 = false;
		}else{
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioErro) ;
		}
	}
	/// <summary>
	/// Charge phase: at timeScale 0.2, the scaled waits of 0.2 and 0.1 seconds last about 1 and 0.5
	/// real seconds. The cannon model is shown while skillCanhao is spawned at the player, and the
	/// tint, gravity and running sound are restored afterwards.
	/// </summary>
	IEnumerator SkillPirata(){
		Vector3 pos = transform.position + new Vector3 (2.7f,0.5f,0) ;
		chargeEffect.PlayEffect (pos,Recursos.Instancia.PirateCol);
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.PirateCol;
		// The Sleep call and the gravity reset near the end bracket the charge; inSkill also keeps
		// Move from touching the velocity in between.
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
audioCorrida.Stop();
gamePlay.moving = false;
		anim.Play ("canhao");
		canhao.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		Instantiate (skillCanhao, transform.position, Quaternion.identity);
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCanhao) ;
		yield return new WaitForSeconds (0.1f);
		Time.timeScale = 1;
		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;
		yield return new WaitForSeconds (0.1f);
		canhao.SetActive (false);
		// Gameplay only resumes after the cannon model has been hidden again, 0.1 seconds after
		// the shot.
		gamePlay.moving = true ;
	}

	/// <summary>
	/// Charge pose, then a reload: pirateAmmo is set to 7 for TiroPirata and the ammo display is
	/// refreshed. No projectile is spawned here.
	/// </summary>
	IEnumerator Skill2Pirata(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.PirateCaptainCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
audioCorrida.Stop();
 		anim.Stop ();
		anim.Play ("especialCavaleiro2");
		yield return new WaitForSeconds (0.05f);
		Vector3 pos = transform.position + Vector3.up ;
		chargeEffect.PlayEffect (pos,Recursos.Instancia.PirateCaptainCol);
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1;
 		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;		gamePlay.moving = true;
		pirateAmmo = 7;
		gameUI.ammoChange (pirateAmmo);
	}

	/// <summary>
	/// After the charge, drops four small guillotines half a second apart. Each one starts at y =
	/// 10 and a random whole x from 4 to 6 (the integer overload of Random.Range excludes the upper
	/// bound) and gets a downward push of 20.
	/// </summary>
	IEnumerator SkillCarrasco(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.HeadsmanCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
audioCorrida.Stop();
 		anim.Stop ();
		anim.Play ("especialCarrasco");
		yield return new WaitForSeconds (0.05f);
		anim.Stop ();
		Vector3 pos = transform.position + new Vector3(0,2,0);
		chargeEffect.PlayEffect (pos,Recursos.Instancia.HeadsmanCol);
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1;
 		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;		gamePlay.moving = true;
		// The instance is cast to GameObject so its Rigidbody2D can be pushed; the variable is
		// reused for each of the four drops.
		GameObject rigd =  Instantiate(guilhotinaPequena, new Vector3(Random.Range(4, 7),10,1), Quaternion.identity) as GameObject;
		rigd.GetComponent<Rigidbody2D>().AddForce(Vector2.up * -20, ForceMode2D.Force);
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioGuilhotina) ;
		yield return new WaitForSeconds(0.5f) ;
		rigd =  Instantiate(guilhotinaPequena, new Vector3(Random.Range(4, 7),10,1), Quaternion.identity) as GameObject;
		rigd.GetComponent<Rigidbody2D>().AddForce(Vector2.up * -20, ForceMode2D.Force);
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioGuilhotina) ;
		yield return new WaitForSeconds(0.5f) ;
		rigd =  Instantiate(guilhotinaPequena, new Vector3(Random.Range(4, 7),10,1), Quaternion.identity) as GameObject;
		rigd.GetComponent<Rigidbody2D>().AddForce(Vector2.up * -20, ForceMode2D.Force);
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioGuilhotina) ;
		yield return new WaitForSeconds(0.5f) ;
		rigd =  Instantiate(guilhotinaPequena, new Vector3(Random.Range(4, 7),10,1), Quaternion.identity) as GameObject;
		rigd.GetComponent<Rigidbody2D>().AddForce(Vector2.up * -20, ForceMode2D.Force);
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioGuilhotina) ;
	}

	/// <summary>
	/// Same charge as SkillCarrasco, then activates the guilhotinaGrande object already placed in
	/// the scene instead of spawning new ones.
	/// </summary>
	IEnumerator Skill2Carrasco(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.BlackguardCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
		audioCorrida.Stop();
 		anim.Stop ();
		anim.Play ("especialCarrasco");
		yield return new WaitForSeconds (0.05f);
		anim.Stop ();
		Vector3 pos = transform.position + new Vector3(0,2,0);
		chargeEffect.PlayEffect (pos,Recursos.Instancia.BlackguardCol);
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1;
		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;		gamePlay.moving = true;
		guilhotinaGrande.SetActive (true);
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioGuilhotinaMaior) ;
	}

	/// <summary>
	/// After the charge, fires three volleys one second apart. Each volley has three flecha2 arrows
	/// at 0, +12 and -12 degrees around z, so nine arrows in all.
	/// </summary>
	IEnumerator SkillArqueiro(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.ArcherCol ;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
 		audioCorrida.Stop();
		gamePlay.moving = false;
		anim.Play ("arqueiro2");
		yield return new WaitForSeconds (0.05f);
		anim.Stop (); 
		Vector3 pos = transform.position + new Vector3(1.5f,0.5f,0);
		chargeEffect.PlayEffect (pos,Recursos.Instancia.ArcherCol);
		yield return new WaitForSeconds (0.2f);
		anim.CrossFade ("arqueiro2");
		Time.timeScale = 1;
		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;		gamePlay.moving = true;
		Instantiate (flecha2, transform.position, Quaternion.identity) ;

		Instantiate (flecha2, transform.position, Quaternion.Euler(new Vector3(0,0,12f))) ;
		Instantiate (flecha2, transform.position,Quaternion.Euler(new Vector3(0,0,-12f))) ;
		yield return new WaitForSeconds(1);
		anim.CrossFade ("arqueiro2");
		Instantiate (flecha2, transform.position, Quaternion.identity) ;

		Instantiate (flecha2, transform.position, Quaternion.Euler(new Vector3(0,0,12f))) ;
		Instantiate (flecha2, transform.position,Quaternion.Euler(new Vector3(0,0,-12f))) ;		yield return new WaitForSeconds(1);

		anim.CrossFade ("arqueiro2");
		Instantiate (flecha2, transform.position, Quaternion.identity) ;
		Instantiate (flecha2, transform.position, Quaternion.Euler(new Vector3(0,0,12f))) ;
		Instantiate (flecha2, transform.position,Quaternion.Euler(new Vector3(0,0,-12f))) ;
	}
	/// <summary>
	/// After the charge, plays the rain particle system for 10 seconds; chuvaDeFogo is held true
	/// for that span, so class pickups are refused.
	/// </summary>
	IEnumerator Skill2Arqueiro(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.CrossbowmanCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
audioCorrida.Stop();
 		anim.Stop ();
		anim.Play ("especialArqueiro2");
		yield return new WaitForSeconds (0.05f);
		anim.Stop (); 
		Vector3 pos = transform.position + new Vector3(0,2,0);
		chargeEffect.PlayEffect (pos, Recursos.Instancia.CrossbowmanCol);
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1;
		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;		gamePlay.moving = true;
		chuva.Play ();
		chuvaDeFogo = true;
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioChuvaFlecha) ;
		yield return new WaitForSeconds(10);
		chuvaDeFogo = false;
		chuva.Stop ();
	}
	/// <summary>
	/// After the charge, spawns one skillGuerreiro at the player. The Templar's immune attack in
	/// Atack reuses the same prefab.
	/// </summary>
	IEnumerator SkillGuerreiro(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.WarriorCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
audioCorrida.Stop();
 		anim.Play ("especialCavaleiro1");
		yield return new WaitForSeconds (0.05f);

		Vector3 pos = transform.position + new Vector3 (1.5f,0.5f,0) ;
 		chargeEffect.PlayEffect (pos, Recursos.Instancia.WarriorCol);
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1;
		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		Instantiate (skillGuerreiro, transform.position, Quaternion.identity) ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;		gamePlay.moving = true;
	}

	/// <summary>
	/// After the charge, grants 10 seconds of immunity with the model scaled to 1.5 and
	/// imunidadeObj shown. Hit ignores damage and PodeMudarClasse refuses pickups until the scale
	/// and object are reset.
	/// </summary>
	IEnumerator Skill2Guerreiro(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.TemplarCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
audioCorrida.Stop();
 		anim.Stop ();
		anim.Play ("especialCavaleiro2");
		yield return new WaitForSeconds (0.05f);
		Vector3 pos =transform.position;
		chargeEffect.PlayEffect (pos, Recursos.Instancia.TemplarCol);
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1;
		audioCorrida.Play();
		inSkill = false ;
		transform.localScale = Vector3.one * 1.5f ;
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioGrito) ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;		gamePlay.moving = true;
		imunidadeObj.SetActive (true);
		imunidade = true;
		yield return new WaitForSeconds (10);
		imunidade = false;
		transform.localScale = Vector3.one  ;
 		imunidadeObj.SetActive (false);
 	}

	/// <summary>
	/// After the charge, drops three skillMago instances 0.7 seconds apart. Each starts at y = 10
	/// and a random whole x from -2 to 0 and is pushed with force (20, -20); the scene tint is only
	/// cleared after the last one.
	/// </summary>
	IEnumerator SkillMago(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.SorcererCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
audioCorrida.Stop();
 		anim.Stop ();
		anim.Play ("especialMago1");
		yield return new WaitForSeconds (0.05f);
		Vector3 pos = transform.position + new Vector3 (1.5f,0.5f,0) ;
		chargeEffect.PlayEffect (pos, Recursos.Instancia.SorcererCol);
		yield return new WaitForSeconds (0.2f);
		anim.CrossFade ("mago");
		Time.timeScale = 1;
 		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.moving = true;
		Vector2 force = new Vector2(20 , -20);
		GameObject rigd =  Instantiate(skillMago, new Vector3(Random.Range(-2, 1), 10), Quaternion.identity) as GameObject;
		rigd.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Force);
		yield return new WaitForSeconds(0.7f);
		rigd =  Instantiate(skillMago, new Vector3(Random.Range(-2, 1), 10), Quaternion.identity) as GameObject;
		rigd.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Force);
		yield return new WaitForSeconds(0.7f);
		rigd =  Instantiate(skillMago, new Vector3(Random.Range(-2, 1), 10), Quaternion.identity) as GameObject;
		rigd.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Force);
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;
	}

	/// <summary>
	/// After the charge, keeps buracoNegro active for 10 seconds.
	/// </summary>
	IEnumerator Skill2Mago(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.MagicianCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
audioCorrida.Stop();
 		anim.Stop ();
		anim.Play ("especialMago1");
		yield return new WaitForSeconds (0.05f);
		Vector3 pos = transform.position + new Vector3 (1.5f,0.5f,0) ;
		chargeEffect.PlayEffect (pos,  Recursos.Instancia.MagicianCol);
		yield return new WaitForSeconds (0.2f);
		anim.CrossFade ("mago");
		Time.timeScale = 1;
 		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;
		gamePlay.moving = true;
		// Nothing reads dragoes; it only marks the 10 s of the black hole.
		dragoes = true;
		buracoNegro.SetActive(true);
		yield return new WaitForSeconds(10);
		buracoNegro.SetActive(false);
		dragoes = false;
	}


	/// <summary>
	/// After the charge, calls down four skillThunder instances 0.7 seconds apart at y = 0 and a
	/// random whole x from 4 to 6, each with its own thunder sound. The tint lasts until the last
	/// strike.
	/// </summary>
	IEnumerator SkillViking(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.VikingCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
audioCorrida.Stop();
 		anim.Stop ();
		anim.Play ("especialCavaleiro2");
		yield return new WaitForSeconds (0.05f);
		Vector3 pos = transform.position + new Vector3 (1.5f,0.5f,0) ;
		chargeEffect.PlayEffect (pos, Recursos.Instancia.VikingCol);
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1;
		audioCorrida.Play();
		inSkill = false ;
		_rigidbody2D.gravityScale = 3 ;
		gamePlay.moving = true;
		Instantiate (skillThunder, new Vector3(Random.Range(4, 7),0,0), Quaternion.identity) ;
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioThunder) ;
		yield return new WaitForSeconds(0.7F);
		Instantiate (skillThunder, new Vector3(Random.Range(4, 7),0,0), Quaternion.identity) ;
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioThunder) ;
		yield return new WaitForSeconds(0.7F);
		Instantiate (skillThunder, new Vector3(Random.Range(4, 7),0,0), Quaternion.identity) ;
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioThunder) ;
		yield return new WaitForSeconds(0.7F);
		Instantiate (skillThunder, new Vector3(Random.Range(4, 7),0,0), Quaternion.identity) ;
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioThunder) ;
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;

	}

	/// <summary>
	/// After the charge, scales the model to 1.5 and keeps iraViking and the scene tint for 10
	/// seconds, then restores both.
	/// </summary>
	IEnumerator Skill2VikingKing(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioCarregandoSkill) ;
		gamePlay.matGeral.color = Recursos.Instancia.VikingKingCol ;
		gamePlay.moving = false;
		_rigidbody2D.Sleep ();
		inSkill = true ;
		Time.timeScale = 0.2f;
		audioCorrida.Stop();
		anim.Stop ();
		anim.Play ("especialCavaleiro2");
		yield return new WaitForSeconds (0.05f);
		Vector3 pos = transform.position ;
		chargeEffect.PlayEffect (pos, Recursos.Instancia.VikingKingCol);
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1;
		audioCorrida.Play();
		inSkill = false ;
		transform.localScale = Vector3.one * 1.5f ;
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioGrito) ;

		_rigidbody2D.gravityScale = 3 ;
		gamePlay.moving = true;
		iraViking = true;
		yield return new WaitForSeconds (10);
		gamePlay.matGeral.color = Recursos.Instancia.sceneDefaulCol;
		iraViking = false;
		transform.localScale = Vector3.one ;
 	}
	/// <summary>
	/// Spawns a single thunder at the given x and y = 0. It checks no mana or cooldown and starts
	/// no charge phase.
	/// </summary>
	public void CastThunder(float posX){
		Instantiate(skillThunder,new Vector3(posX,0,0), Quaternion.identity) ;
	}
	/// <summary>
	/// Passes 0 as the move value, so Move sets the horizontal velocity to zero; the player only
	/// moves vertically, while the x clamp in Move stops it drifting left. Landing clears
	/// doubleJump and restores the running sound that a jump mutes.
	/// </summary>
	void FixedUpdate () 
	{
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
		if(grounded)
		{
			audioCorrida.volume = 1;
			doubleJump = false ;
			jumped = false ;
		}
		Move (0,false,jump);
		// Cleared after the call whether or not the jump was accepted. A request that arrives
		// during a skill charge, when Move returns early, is dropped.
		jump = false ;
	}

	/// <summary>
	/// Each attack restarts the cooldown as the length of its clip, and some classes divide it. For
	/// example, with a 0.6-second clip an Archer can attack every 0.3 seconds and a Crossbowman
	/// every 0.2.
	/// </summary>
	public void Atack(){
		if (atackCd < Time.time && !morreu && comecou) {
			anim.Stop ();
			switch (classe) {					
			case Classe.Peasant:  						
				anim.Play ("campones"); 
				atackCd = Time.time + anim["campones"].length;
				garfo.Emit(1) ;
				StartCoroutine(ColisorLanca()) ;
				break;
			case Classe.Warrior:  				
				anim.Play ("cavaleiro1"); 
				atackCd = Time.time + anim["cavaleiro1"].length;
				StartCoroutine(ColisorEspada()) ;
				espada.Emit(1) ;
				break;
			case Classe.Templar:					
				if (!imunidade) {
					anim.Play ("cavaleiro2");
					atackCd = Time.time + anim["cavaleiro2"].length;
					StartCoroutine (ColisorEspada2 ());
					espada2.Emit(1) ;
				} else {
					anim.Play ("cavaleiro1");
					// While immune, the Templar swings the Warrior clip and spawns the
					// skillGuerreiro wave, with one extra second of cooldown.
					atackCd = Time.time + anim["cavaleiro1"].length + 1;
					Instantiate (skillGuerreiro, transform.position, Quaternion.identity) ;
				}
				break;
			case Classe.Sorcerer:					
				anim.Play ("mago");
				atackCd = Time.time + anim["mago"].length;
				StartCoroutine (LancaMagia(1));
				break;
			case Classe.Magician:					
				anim.Play ("mago");
				atackCd = Time.time + anim["mago"].length;
				StartCoroutine (LancaMagia(2));
				break;
			case Classe.Archer:					
				anim.Play ("arqueiro1");
				atackCd = Time.time + anim["arqueiro1"].length/2;
				StartCoroutine (LancaFlecha(1));
				break;
			case Classe.Crossbowman:				
				anim.Play ("arqueiro2");
				atackCd = Time.time + anim["arqueiro2"].length/3;
				StartCoroutine (LancaFlecha(2));
				break;
			case Classe.Pirate:
				anim.Play ("pirata");
				atackCd = Time.time + anim["pirata"].length/1;
				StartCoroutine(ColisorEspada());
				espadaPirata.Emit(1) ;
				break;
			case Classe.PirateCaptain:
				anim.Play ("pirata");
				atackCd = Time.time + anim["pirata"].length/1;
				StartCoroutine(ColisorEspada());
				espadaPirata.Emit(1) ;			
				break;
			case Classe.Headsman:
				anim.Play ("carrasco1");
				atackCd = Time.time + anim["carrasco1"].length/1;
				StartCoroutine(ColisorBardiche());
				break;
			case Classe.Blackguard:
				anim.Play ("carrasco1");
				atackCd = Time.time + anim["carrasco1"].length/1;
				StartCoroutine(ColisorBardiche());
				break;
			case Classe.Viking:
				// A Viking can only throw while holding the axe; the held axe object stays hidden
				// until ReturnAxe or a class pickup shows it again.
				if (machado1.activeSelf) {
					anim.Play ("viking1");
					atackCd = Time.time + anim["viking1"].length;
					LancaMachado (1);
					machado1.SetActive(false);
				}
				break;
			case Classe.VikingKing:
				// The Viking King throws the right-hand axe first and then the left; with both
				// thrown, nothing happens and the cooldown is not set.
				if (machado2_D.activeSelf) {
					anim.Play ("viking1");
					atackCd = Time.time + anim["viking1"].length;
					LancaMachado (2);
					machado2_D.SetActive (false);
				} else if (machado2_E.activeSelf) {
					anim.Play ("viking2");
					atackCd = Time.time + anim["viking2"].length;
					LancaMachado (3);
					machado2_E.SetActive (false);
				}
				break;

			}
		}
	}
	/// <summary>
	/// Index 1 spawns machadoTipo1, and 2 and 3 both spawn machadoTipo2. Each is spawned half a
	/// unit above the player and set active in case the prefab is stored inactive.
	/// </summary>
	void LancaMachado(int index){
		switch (index) {			
		case 1:
			GameObject m =  Instantiate(machadoTipo1, transform.position + Vector3.up/2, Quaternion.identity) as GameObject;
			m.SetActive (true);
			break;
		case 2:			
			m =  Instantiate(machadoTipo2, transform.position + Vector3.up/2, Quaternion.identity) as GameObject;
			m.SetActive (true);
			break;
		case 3:			
			m =  Instantiate(machadoTipo2, transform.position + Vector3.up/2, Quaternion.identity) as GameObject;
			m.SetActive (true);
			break;				
		}
	}
	/// <summary>
	/// The pistol shot, apart from Atack. It needs ammo and an expired atackCd, spends one shot,
	/// and sets atackCd by the length of the shooting clip.
	/// </summary>
	public void TiroPirata(){
Debug.Log ("chamou " + pirateAmmo +" "+atackCd);
		if (pirateAmmo > 0 && atackCd<Time.time) {
Debug.Log ("entrou");
			pirateAmmo--;
			anim.Play ("pirataTiro");
			atackCd = Time.time + (anim["pirataTiro"].length);
			Instantiate (tiroPistola, transform.position +Vector3.up/2 , Quaternion.identity) ;
			gameUI.ammoChange (pirateAmmo);
		}
	}
	/// <summary>
	/// Each hitbox coroutine plays a swing sound and enables its collider for a fixed window: 0.4
	/// seconds here. Move switches all of these colliders off at once when a jump starts.
	/// </summary>
	IEnumerator ColisorEspadaPirata(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspada1) ;
	 	colEspadaPirata.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		colEspadaPirata.SetActive (false);
	}
	/// <summary>
	/// The bardiche hitbox stays on for 0.7 seconds, longer than the 0.4 seconds of the other melee
	/// hitboxes.
	/// </summary>
	IEnumerator ColisorBardiche(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspada1) ;
		colBardiche.SetActive (true);
		yield return new WaitForSeconds (0.7f);
		colBardiche.SetActive (false);
	}
	IEnumerator ColisorEspada(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspada1) ;
		colEspada.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		colEspada.SetActive (false);
	}
	/// <summary>
	/// The projectile appears 0.25 scaled seconds after the attack starts; i chooses between magia
	/// and magia2.
	/// </summary>
	IEnumerator LancaMagia(int i){
		yield return new WaitForSeconds (0.25f);
		if (i == 1) {
			Instantiate (magia, transform.position , Quaternion.identity) ;
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagia1) ;
		} else if (i == 2) {
			Instantiate (magia2, transform.position , Quaternion.identity) ;
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagia1) ;
		}
	}
	/// <summary>
	/// The arrow appears 0.1 scaled seconds after the attack starts; i chooses between flecha with
	/// one sound and flecha2 with another.
	/// </summary>
	IEnumerator LancaFlecha(int i){
		yield return new WaitForSeconds (0.1f);
		if (i == 1) {
						Instantiate (flecha, transform.position, Quaternion.identity) ;
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioArco1) ;
				} else if (i == 2) {
						Instantiate (flecha2, transform.position, Quaternion.identity) ;
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioArco2) ;
				}
	}
	IEnumerator ColisorEspada2(){
		colEspada2.SetActive (true);
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspada2) ;
		yield return new WaitForSeconds (0.4f);
		colEspada2.SetActive (false);
	}
	IEnumerator ColisorLanca(){
		Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspada1) ;
		colLanca.SetActive(true);
		yield return new WaitForSeconds (0.4f);
		colLanca.SetActive(false);
	}
	/// <summary>
	/// Each hit costs one hp unless imunidade is set. Update notices hp at or below 0 on its next
	/// frame and starts Morrer.
	/// </summary>
	public void Hit(Vector3 pos){
		if (!imunidade) {
			Vector3 novaPos = transform.position + Vector3.up;
			hit2.transform.position = novaPos ;
			hit2.Play (true);
			hp--;
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioLevandoDano) ;
			gameUI.hpBarChange (hp, hpTotal);
		}
	}

	public void Move(float move, bool crouch, bool jump)
	{
 		// Returning here leaves the velocity to the skill coroutine and drops any jump request
 		// passed in this step.
 		if (inSkill) {
 			return;
		}
		if(grounded && !morreu && comecou)
		{
			// The running clip only restarts when nothing is playing, so attack and jump clips
			// play to their end first. The Headsman and Blackguard use their own running clip.
			if (!anim.isPlaying) {
				if (classe != Classe.Headsman && classe != Classe.Blackguard) {
					anim.CrossFade ("corrida2");
				} else {
					anim.CrossFade ("corridaCarrasco");
				}
			}
			// Keeps the player from going further left than x = -4, the same x that Renascer uses.
			if(transform.position.x<-4){
			 transform.position = new Vector3(-4,transform.position.y,transform.position.z);
			}

			//Move the character
			_rigidbody2D.velocity = new Vector2(move * maxSpeed, _rigidbody2D.velocity.y);
		} else {
			if (!comecou) {
				anim.CrossFade("parado");
			}
		} 
		// A jump is allowed on the ground or once in the air. An airborne jump sets doubleJump,
		// which blocks a third until landing clears it. The velocity is zeroed before the force,
		// so an air jump gets the same lift whatever the falling speed.
		if (grounded || !doubleJump) {
			if (jump && !morreu) {
				anim.Stop ();
 				Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioPulo) ; 
				audioCorrida.volume = 0;
				anim.CrossFade ("pulo");
				// Any melee hitbox still open from an attack is closed as soon as the jump starts.
				colBardiche.SetActive (false);
				colEspada.SetActive (false);
				colLanca.SetActive(false);
				colEspada2.SetActive (false);
				colEspadaPirata.SetActive (false);
				jumping = true;	
				_rigidbody2D.velocity = Vector2.zero;
				if (!inSkill) {
					_rigidbody2D.AddForce (new Vector2 (0, jumpForce));
				}
				if (!grounded) {
					doubleJump = true;
				}
			}
		}
	}

	/// <summary>
	/// Restores a thrown axe. The Viking has one, and the Viking King gets the right axe back
	/// before the left.
	/// </summary>
	public void ReturnAxe(){
		if (classe == Classe.Viking) {
			machado1.SetActive (true);
		} else if (classe == Classe.VikingKing) {
			 if(!machado2_D.activeSelf){
				machado2_D.SetActive (true);
			}else if(!machado2_E.activeSelf){
				machado2_E.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Class pickups are refused during immunity, the Viking King's skill, the arrow rain or death.
	/// When a pickup is accepted, all three held axes are shown again as a side effect.
	/// </summary>
	bool PodeMudarClasse(){		
		if (!imunidade && !iraViking && !chuvaDeFogo && !morreu) {
			machado1.SetActive (true);
			machado2_D.SetActive (true);
			machado2_E.SetActive (true);
			return true;
		}
		return false ;
	}

	/// <summary>
	/// Adds one to the level and to hp, hpTotal, mana and manaTotal together, so the gap between
	/// current and maximum stays the same. The burst uses the color of the class that gained the
	/// level.
	/// </summary>
	void LevelUp(Color color){
		leveluptexto.Emit(1);
		levelup.startColor = color ;
		levelup.Emit (15);
		nivel++;
		hpTotal++;
		hp++;
		mana++;
		manaTotal++;
		gameUI.labelLevel.text = nivel.ToString();
		gameUI.hpBarChange (hp, hpTotal);
		gameUI.manaBarChange (mana, manaTotal);
	}
	/// <summary>
	/// Halves the current time scale for 0.3 scaled seconds, then sets it to 1, not back to the
	/// earlier value.
	/// </summary>
	IEnumerator CameraLenta(){
		Time.timeScale = Time.timeScale * 0.5f ;
		yield return new WaitForSeconds (0.3f);
		Time.timeScale = 1;
	}
	void OnTriggerEnter2D(Collider2D other)
	{	
		// Touching a "floor" trigger while not grounded counts as death, in the same way as
		// falling below y = -0.7 in Update.
		if (other.tag == "floor" && !grounded && !morreu) {
			StartCoroutine(Morrer());	  
		}
		// PodeMudarClasse runs after the tag test, and && skips it for other tags, so the axes are
		// only reset on a matching pickup. A Garfo always returns the player to the peasant and
		// gives a level.
		if (other.tag == "Garfo"  && PodeMudarClasse() )
		{
			classeAtual.SetActive(false);
			classeAtual = campones;
			campones.SetActive (true);
 			LevelUp(Recursos.Instancia.PeasantCol);
			classe = Classe.Peasant;
			fumaca.Emit(20);
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioLevelup) ;
			Destroy (other.gameObject);	
			gameUI.ChangePortrait( classe);
		}
		// Each weapon pickup follows the same rule. The base class upgrades when its GameCore flag
		// is set and levels up when it is not; the upgraded class levels up; any other class
		// switches to the base class without a level. The pickup is always destroyed.
		if (other.tag == "Espada"  && PodeMudarClasse() )
		{
			if (classe == Classe.Warrior) {
				if (GameCore.Instancia.templar) {	
					classeAtual.SetActive (false);
					classeAtual =guerreiro2;
					guerreiro2.SetActive(true);
					guerreiro1.SetActive(false);
					classe = Classe.Templar;
					fumaca.Emit(20);
				} else {					
					LevelUp(Recursos.Instancia.WarriorCol);
				}
					} else if (classe == Classe.Templar) {
						LevelUp(Recursos.Instancia.TemplarCol);
					} else {
						classeAtual.SetActive (false);
						classeAtual = guerreiro1;
						guerreiro1.SetActive(true);
						campones.SetActive(false);
						classe = Classe.Warrior;
						fumaca.Emit(20);
					}
  			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioLevelup) ;
			Destroy (other.gameObject);	
			gameUI.ChangePortrait( classe);
		}
		if (other.tag == "Cajado"  && PodeMudarClasse() )
		{
 			if (classe == Classe.Sorcerer) {
				if (GameCore.Instancia.magician) {
					classeAtual.SetActive (false);
					classeAtual = mago2;
					mago2.SetActive(true);
					mago1.SetActive(false);
					classe = Classe.Magician;
					fumaca.Emit(20);
				} else {
					LevelUp(Recursos.Instancia.SorcererCol );
				}
			} else if (classe == Classe.Magician) {
				LevelUp(Recursos.Instancia.MagicianCol);
			} else {
				classeAtual.SetActive (false);
				classeAtual = mago1;
				mago1.SetActive(true);
				campones.SetActive(false);
				classe = Classe.Sorcerer;
				fumaca.Emit(20);
			} 
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioLevelup) ;
			Destroy (other.gameObject);	
			gameUI.ChangePortrait( classe);
		}
		if (other.tag == "Arco"  && PodeMudarClasse() )
		{
			if (classe == Classe.Archer) {
				if (GameCore.Instancia.crossbow) {
					classeAtual.SetActive (false);
					classeAtual = arqueiro2;
					arqueiro2.SetActive(true);
					arqueiro1.SetActive(false);
					classe = Classe.Crossbowman;
					fumaca.Emit(20);
				} else {
					LevelUp(Recursos.Instancia.ArcherCol);
				}
			} else if (classe == Classe.Crossbowman) {
				LevelUp(Recursos.Instancia.CrossbowmanCol);
			} else {
				classeAtual.SetActive (false);
				classeAtual = arqueiro1;
				arqueiro1.SetActive(true);
				campones.SetActive(false);
				classe = Classe.Archer;
				fumaca.Emit(20);
			}
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioLevelup) ;
			Destroy (other.gameObject);
			gameUI.ChangePortrait( classe);
		}
		if (other.tag == "Cutelo"  && PodeMudarClasse() )
		{
			if (classe == Classe.Pirate) {
				if (GameCore.Instancia.pirateCaptain) {
					classeAtual.SetActive (false);
					classeAtual = pirata2;
					pirata2.SetActive(true);
					pirata1.SetActive(false);
					classe = Classe.PirateCaptain;
					// A new Pirate Captain starts with no shots until Skill2Pirata reloads; the
					// ammo display is refreshed at the end of this block.
					pirateAmmo = 0;
					fumaca.Emit(20);

				} else {					
					LevelUp(Recursos.Instancia.PirateCol);
				}
			} else if (classe == Classe.PirateCaptain) {				
				LevelUp(Recursos.Instancia.PirateCaptainCol);
			} else {
				classeAtual.SetActive (false);
				classeAtual = pirata1;
				pirata1.SetActive(true);
				campones.SetActive(false);
				classe = Classe.Pirate;
				fumaca.Emit(20);
			}
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioLevelup) ;
			Destroy (other.gameObject);	
			gameUI.ChangePortrait( classe);
			// Refreshes the ammo display after any Cutelo pickup, including a plain level-up.
			gameUI.ammoChange(pirateAmmo);
		}
		if (other.tag == "Bardiche"  && PodeMudarClasse() )
		{
			if (classe == Classe.Headsman) {
				if (GameCore.Instancia.blackguard) {
					classeAtual.SetActive (false);
					classeAtual = blackguard;
					blackguard.SetActive(true);
					headsman.SetActive(false);
					classe = Classe.Blackguard;
					fumaca.Emit(20);

				} else {					
					LevelUp(Recursos.Instancia.HeadsmanCol);
				}
			} else if (classe == Classe.Blackguard) {				
				LevelUp(Recursos.Instancia.BlackguardCol);
			} else {
				classeAtual.SetActive (false);
				classeAtual = headsman;
				headsman.SetActive(true);
				campones.SetActive(false);
				classe = Classe.Headsman;
				fumaca.Emit(20);
			}
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioLevelup) ;
			Destroy (other.gameObject);	
			gameUI.ChangePortrait( classe);
		}

		// When a class switches to Viking here, PodeMudarClasse has already shown machado1, so the
		// new Viking can throw at once.
		if (other.tag == "Machado"  && PodeMudarClasse() )
		{
			if (classe == Classe.Viking) {
				if (GameCore.Instancia.vikingKing) {
					classeAtual.SetActive (false);
					classeAtual = vikingKing;
					vikingKing.SetActive(true);
					viking.SetActive(false);
					classe = Classe.VikingKing;
					fumaca.Emit(20);

				} else {					
					LevelUp(Recursos.Instancia.VikingCol);
				}
			} else if (classe == Classe.VikingKing) {				
				LevelUp(Recursos.Instancia.VikingKingCol);
			} else {
				classeAtual.SetActive (false);
				classeAtual = viking;
				viking.SetActive(true);
				campones.SetActive(false);
				classe = Classe.Viking;
				fumaca.Emit(20);
			}
			Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioLevelup) ;
			Destroy (other.gameObject);	
			gameUI.ChangePortrait( classe);
		}
	}
}
