/*
 * Runs one endless-runner session. While moving is set, each frame advances the distance counter,
 * scrolls three scenery layers by recycling transforms, spawns bats on a cooldown that shortens
 * with distance, and starts a boss when its timer runs out. Comecar and UseAngelWing arm the
 * timers and Pause freezes time. BossSaiu, called from outside, rearms the next boss. The boss
 * timer and bat cooldown are absolute Time.time deadlines, pushed forward while stopped so they do
 * not run down. Other scripts reach the single live instance through Instancia.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Gameplay : MonoBehaviour {

	public GameObject[] 	backgrounds;
	public GameObject[] 	pilares;
	public GameObject[] 	plataformas;
	public Transform 		bg1;
	public Transform 		bg2;
	public Transform 		bg3;

	public Transform 		pilar1;
	public Transform 		pilar2;
	public Transform 		pilar3;
	public Transform 		pilar4;

	public Transform 		plataforma1;
	public Transform 		plataforma2;
	public Transform 		plataforma3;

	public float 			bgSpeed;
	public float 			pilarSpeed;
	public float 			plataformaSpeed;
	public Material 		matGeral;
	 
	public bool 			moving;
	public bool 			bossAtivo;

	/// <summary>
	/// Absolute Time.time deadline for the next bat spawn, not a duration.
	/// </summary>
	private float 			morcegosCD				= 3.0f;
	public float			distancia 				= 0.0f;
	/// <summary>
	/// Absolute Time.time at which the boss appears; Start pushes it far ahead so nothing fires
	/// before Comecar.
	/// </summary>
	private float 			bossTime				= 30.0f;

	public Player 			player;
	public GameUI 			gameUI;
	/// <summary>
	/// Set once music has been chosen for the coming boss; BossSaiu clears it.
	/// </summary>
	private bool			bossSong;

	public Boss 			boss;
	public Bruxa 			bruxa;

	public int 				bossKilled;

	public AudioClip 		musicaTema;
	public AudioClip 		musicaReaper;
	public AudioClip 		musicaBruxa;
	public FadingAudioSource audioFade;

	private bool 			paused;

	public BossType 		bossSelected;

	/// <summary>
	/// Saved on pause so that resuming or leaving to the menu restores the previous time scale
	/// instead of leaving it at 0.
	/// </summary>
	private float 			timeScaleBKP			= 1.0f;

	public enum BossType
	{
		reaper,
		witch 
	};

	/// <summary>
	/// Item indices from 0 to 6; an index can appear several times, once per base entry, unlock
	/// flag or matching amulet.
	/// </summary>
	public List<int>		itensDisponiveis;

	void Awake()
	{
		// A later copy destroys its own object, so Instancia keeps pointing at the first instance.
		if (Instancia != null)
		{
			Destroy(gameObject);
		} 
		else
		{
			Instancia = this;
		}
	}

	void Start()
	{
		matGeral.color = new Color(0.6f,0.6f,0.6f);
		bossTime = Time.time + 99999f;
		bossKilled = 0;

		itensDisponiveis = new List<int>();
		itensDisponiveis.Add(0);
		itensDisponiveis.Add(1);
		itensDisponiveis.Add(2);

		// Each set flag adds another copy of its index, so indices 3, 4 and 5 are only present
		// through an unlock flag or an amulet.
		if (GameCore.Instancia.templar) itensDisponiveis.Add(0);
		if (GameCore.Instancia.magician) itensDisponiveis.Add(1);
		if (GameCore.Instancia.crossbow) itensDisponiveis.Add(2);
		if (GameCore.Instancia.pirate) itensDisponiveis.Add(3);
		if (GameCore.Instancia.pirateCaptain) itensDisponiveis.Add(3);
		if (GameCore.Instancia.headsman) itensDisponiveis.Add(4);
		if (GameCore.Instancia.blackguard) itensDisponiveis.Add(4);
		if (GameCore.Instancia.viking) itensDisponiveis.Add(5);
		if (GameCore.Instancia.vikingKing) itensDisponiveis.Add(5);
		itensDisponiveis.Add(6);

		switch (GameCore.Instancia.amuletEquipped)
		{
		case "LuckyAmuletOfSword":
			itensDisponiveis.Add(0);
			break;
		case "LuckyAmuletOfStaff":
			itensDisponiveis.Add(1);
			break;
		case "LuckyAmuletOfBow":
			itensDisponiveis.Add(2);
			break;
		case "LuckyAmuletOfCutless":
			itensDisponiveis.Add(3);
			break;
		case "LuckyAmuletOfBardiche":
			itensDisponiveis.Add(4);
			break;
		case "LuckyAmuletOfAxe":
			itensDisponiveis.Add(5);
			break;
		}
	}

	public void Comecar()
	{
		moving = true;
		// The boss is due 60 seconds after starting and the first bats 10 seconds after.
		bossTime = Time.time + 60.0f;
		morcegosCD = Time.time + 10.0f;
	}

	public void updateCoins()
	{
		gameUI.labelCoins.text = "" + GameCore.Instancia.coins ;
	}

	public void TryAgain()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public void UseAngelWing()
	{
		// Revives only while a wing is left, rearming the same timers as Comecar.
		if (GameCore.Instancia.angelWing > 0)
		{
			GameCore.Instancia.SaveAngelWing(-1);

			moving = true;
			bossTime = Time.time + 60.0f;
			morcegosCD = Time.time + 10.0f;

			player.Renascer();
		}
	}

	public void BackToMenu()
	{
		Time.timeScale = timeScaleBKP;
		Application.LoadLevel("mainMenu");
	}

	public void Pause()
	{
		paused = !paused;
		gameUI._hudPause.gameObject.SetActive(paused);
		gameUI._hudGame.gameObject.SetActive(!paused);

		if (paused)
		{
			moving = false;
			timeScaleBKP = Time.timeScale;
			Time.timeScale = 0.0f;
			player.audioCorrida.Stop();

		}
		else
		{
			player.audioCorrida.Play();
			moving = true;
			Time.timeScale = timeScaleBKP;
		}
	}

	void Update()
	{
		if (moving)
		{
			if (!player.inSkill)
			{
				// Distance grows by one unit per second of running without a skill, so 200 m takes
				// 200 seconds.
				distancia += Time.deltaTime;

				gameUI.labelMeters.text = distancia.ToString("0.0") + " m";

				MoveBackgroud();
				MovePilares();
				MovePlataformas();

				CriaMorcegos();
			}

			// bossSelected was already chosen 3 seconds earlier by the music block below.
			if (Time.time > bossTime && !bossAtivo)
			{
				// começa o boss
				bossAtivo = true;
				gameUI.bossHpGo.SetActive(true);
				if (bossSelected == BossType.reaper)
				{
					boss.gameObject.SetActive(true);
					boss.Reset();
				}
				else
				{
					bruxa.gameObject.SetActive(true);
					bruxa.Reset();
				}
			}
		}
		else
		{
			// While stopped, both deadlines slide forward by the elapsed time, so the remaining
			// countdown is kept.
			morcegosCD += Time.deltaTime;
			bossTime += Time.deltaTime;
		}

		// Fires 3 seconds before the boss. The integer Random.Range(0,100) gives 0–99, so 60
		// values pick the reaper and 40 pick the witch.
		if (!bossSong && Time.time > bossTime - 3f)
		{
			bossSong = true;

			int sel = Random.Range(0, 100);
			if (sel < 60)
			{
				bossSelected = BossType.reaper;
				audioFade.Fade(musicaReaper, 1f, true);
			}else{
				bossSelected = BossType.witch;
				audioFade.Fade(musicaBruxa, 1f, true);
			}

		}
	}

	private void CriaMorcegos()
	{
		if (morcegosCD < Time.time && !bossAtivo)
		{
			// Spawn gap in seconds: 3–5 up to 400, 2–4 between 400 and 700, and 2–3 beyond 700.
			float min = 3;
			float max = 5;
			if (distancia > 400 && distancia < 700)
			{
				min = 2;
				max = 4;
			}
			else if (distancia > 700)
			{
				min = 2;
				max = 3;
			}

			morcegosCD = Time.time + Random.Range(min, max);

			int rand = Random.Range(0, 100);
			// With rand in 0–99, a trio has a 30% chance between 200 and 400, 50% up to 700 and
			// 70% past 700; below 200 every spawn is a single bat.
			if (distancia > 200 && distancia < 400 && rand < 30)
			{// nivel 2: 30% de chance de trio
				CriaTresMorcegos();

			}
			else if (distancia > 400 && distancia < 700 && rand < 50)
			{ // nivel 3 : 50%
				CriaTresMorcegos();
			}
			else if (distancia > 700 && rand < 70)
			{ // nivel 4 : 70%
				CriaTresMorcegos();
			}
			else
			{ // nivel 1 se nao criou trio, cria 1
				// The integer Random.Range(2,5) excludes 5, so a single bat starts at height 2, 3
				// or 4 at x 15.
				GameObject mo = Instantiate(Recursos.Instancia.inimigoMorcego, new Vector3(15.0f, Random.Range(2,5), 0), Quaternion.identity) as GameObject;
				Morcego mc = mo.GetComponent<Morcego>();
				mc.player = player;
				mc.gameplay = this;
			}
		}
	}

	private void CriaTresMorcegos()
	{
		// altura is 1 or 2. The lead bat sits at x 15 and the other two sit two units behind it,
		// one two units above and one two units below; for altura 1 the heights are 4, 6 and 2.
		int altura = Random.Range(1, 3);
		GameObject m1 = Instantiate(Recursos.Instancia.inimigoMorcego, new Vector3(15.0f, 3f + altura, 0), Quaternion.identity) as GameObject;
		Morcego mc1 = m1.GetComponent<Morcego>();
		mc1.player = player;
		mc1.gameplay = this;
		GameObject m2 = Instantiate(Recursos.Instancia.inimigoMorcego, new Vector3(17.0f, 5f + altura, 0), Quaternion.identity) as GameObject;
		Morcego mc2 = m2.GetComponent<Morcego>();
		mc2.player = player;
		mc2.gameplay = this;
		GameObject m3 = Instantiate(Recursos.Instancia.inimigoMorcego, new Vector3(17.0f, 1f + altura, 0), Quaternion.identity) as GameObject;
		Morcego mc3 = m3.GetComponent<Morcego>();
		mc3.player = player;
		mc3.gameplay = this;
	}

	/// <summary>
	/// Keeps three platforms queued left to right. When the leftmost passes x -60 it is retired,
	/// the others shift down, and an inactive pool entry is placed 65 units right of the new middle
	/// one.
	/// </summary>
	void MovePlataformas()
	{
		plataforma1.Translate (Vector3.left * Time.deltaTime * plataformaSpeed);
		plataforma2.Translate (Vector3.left * Time.deltaTime * plataformaSpeed);
		plataforma3.Translate (Vector3.left * Time.deltaTime * plataformaSpeed);

		if (plataforma1.position.x < -60.0f)
		{
			Bloco blk = plataforma1.GetComponent<Bloco>();
			if(blk != null)
			{
				StartCoroutine(blk.Clean());
			}
			else{
				plataforma1.gameObject.SetActive(false);
			}
			plataforma1 = plataforma2;
			plataforma2 = plataforma3;

			int sel = Random.Range(0, 5);
			// Scans forward from a random index and wraps at 5; it needs an inactive platform
			// among the first five entries to stop.
			while(plataformas[sel].activeSelf)
			{
				sel = ++sel % 5;
			}
			plataformas[sel].SetActive(true);
			plataforma3 = plataformas[sel].transform;
			plataforma3.position = plataforma2.position + new Vector3(65.0f, 0,0);
		}
	}

	public void BossSaiu()
	{
		bossAtivo = false;
		bossTime = Time.time + 30.0f;
		bossSong = false;
		audioFade.Fade(musicaTema, 1f, true);
		gameUI.bossHpGo.SetActive(false);
	}

	/// <summary>
	/// Pillars are destroyed and instantiated afresh: a random prefab from the first six is placed
	/// 10 to 14 units right of the new third pillar.
	/// </summary>
	void MovePilares()
	{
		pilar1.Translate (Vector3.left * Time.deltaTime * pilarSpeed);
		pilar2.Translate (Vector3.left * Time.deltaTime * pilarSpeed);
		pilar3.Translate (Vector3.left * Time.deltaTime * pilarSpeed);
		pilar4.Translate (Vector3.left * Time.deltaTime * pilarSpeed);

		if (pilar1.position.x < -20.0f)
		{
			Destroy(pilar1.gameObject);
			pilar1 = pilar2;
			pilar2 = pilar3;
			pilar3 = pilar4;
			GameObject go = Instantiate(pilares[Random.Range(0,6)],
			                            pilar3.position + new Vector3(Random.Range(10, 15),0,0), Quaternion.identity) as GameObject;
			pilar4 = go.transform;
		}
	}

	/// <summary>
	/// Uses the same recycling as the platforms, with a pool of six backgrounds spaced 60 units
	/// apart.
	/// </summary>
	void MoveBackgroud()
	{
		bg1.Translate (Vector3.left * Time.deltaTime * bgSpeed);
		bg2.Translate (Vector3.left * Time.deltaTime * bgSpeed);
		bg3.Translate (Vector3.left * Time.deltaTime * bgSpeed);

		if (bg1.position.x < -60.0f)
		{
			bg1.gameObject.SetActive(false);
			bg1 = bg2;
			bg2 = bg3;
			int sel = Random.Range(0,6);
			while(backgrounds[sel].activeSelf){
				sel = ++sel % 6;
			}
			backgrounds[sel].SetActive(true);
			bg3 = backgrounds[sel].transform;
			bg3.position = bg2.position + new Vector3(60.0f, 0,0);
		}
	}

	public static Gameplay Instancia { get; private set; }
}
