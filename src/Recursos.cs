/*
 * Gathers shared scene resources, namely colors, item and enemy prefabs, audio clips and particle
 * systems, behind a static instance that other scripts, such as the thunder effect, read without
 * holding references. Awake keeps the first instance and destroys later duplicates, so Instancia
 * is null until that first Awake runs. EfeitoMoedas combines the shared coin particles and sound
 * into one call.
 */
using UnityEngine;

public class Recursos : MonoBehaviour {

	public Color sceneDefaulCol;
	public Color PeasantCol;
	public Color WarriorCol;
	public Color TemplarCol;
	public Color SorcererCol;
	public Color MagicianCol;
	public Color ArcherCol;
	public Color CrossbowmanCol;
	public Color PirateCol;
	public Color PirateCaptainCol;
	public Color HeadsmanCol;
	public Color BlackguardCol;
	public Color VikingCol;
	public Color VikingKingCol;

	public GameObject itemEspada;
	public GameObject itemCajado;
	public GameObject itemArco;
	public GameObject itemGarfo;

	public GameObject inimigoEsqueleto;
	public GameObject inimigoEsqueletoCarrasco;
	public GameObject inimigoEsqueletoMago;
	public GameObject inimigoMorcego;

	public GameObject grade;
	public GameObject itemCutelo;
	public GameObject itemBardiche;
	public GameObject itemAxe;

	public AudioSource audioSource;

	public AudioClip audioEspada1;
	public AudioClip audioEspada2;
	public AudioClip audioEspadaHit;
	public AudioClip audioArco1;
	public AudioClip audioArco2;
	public AudioClip audioArcoHit;
	public AudioClip audioMagia1;
	public AudioClip audioMagia2;
	public AudioClip audioBuracoNegro;
	public AudioClip audioMagiaHit;
	public AudioClip audioAsas1;
	public AudioClip audioAsas2;
	public AudioClip audioSonar;
	public AudioClip audioEsqueleto;
	public AudioClip audioPulo;
	public AudioClip audioMorcego;
	public AudioClip audioMoedas;
	public AudioClip audioErro;
	public AudioClip audioBossAtk2;
	public AudioClip audioLevelup;
	public AudioClip audioFantasminha;
	public AudioClip audioMorteBoss;
	public AudioClip audioLevandoDano;
	public AudioClip audioChuvaFlecha;
	public AudioClip audioCarregandoSkill;
	public AudioClip audioPistolaHit;
	public AudioClip audioCanhao;
	public AudioClip audioGuilhotina;
	public AudioClip audioGuilhotinaMaior;
	public AudioClip audioThunder;
	public AudioClip audioGrito;
	public AudioClip audioMorte;
	public AudioClip risadaBruxa;




	public ParticleSystem hitCanhao;
	public ParticleSystem hitThunderChao;
	public ParticleSystem hitFumaca;
	public ParticleSystem hitFumacaRoxa;
	public ParticleSystem hitEspada;
	public ParticleSystem hitCajado;
	public ParticleSystem hitArco;
	public ParticleSystem moedas;

	/// <summary>
	/// Static, so one stored instance is shared by every Recursos; only Awake assigns it.
	/// </summary>
	private static Recursos instancia;
	public static Recursos Instancia{
		get { return instancia; }
		private set { instancia = value; }
	}

	void Awake(){
		// A later duplicate destroys its whole game object, not just this component, leaving the
		// first instance in place.
		if (Instancia != null) {
			Destroy (gameObject);
		} else {
			Instancia = this;
		}
	}

	/// <summary>
	/// Reuses one coin particle system by moving it to pos, then emits qtd particles at once, so
	/// qtd 10 gives a ten-particle burst; PlayOneShot lets the clip overlap other sounds on
	/// audioSource.
	/// </summary>
	public void EfeitoMoedas(int qtd, Vector3 pos){
		moedas.transform.position = pos;
		audioSource.PlayOneShot (audioMoedas);
		moedas.Emit (qtd);
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
