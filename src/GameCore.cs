/*
 * Keeps the player's persistent progress in one MonoBehaviour reached through the static
 * Instancia: currencies, consumables, unlocked classes and forged items, the equipped amulet and
 * ring, records and settings. On Awake it loads every value from PlayerPrefs and writes a default
 * for any key not yet stored, then starts the loading coroutine toward the main menu scene. After
 * that, most mutators update the in-memory field, write the matching PlayerPrefs key and call
 * PlayerPrefs.Save, often through one-step coroutines. AtualizaValores derives skill strengths
 * from skill levels and is not called by Awake, so the derived fields keep their defaults until
 * something calls it.
 */
using UnityEngine;
using System.Collections;

public class GameCore : MonoBehaviour {
	/// <summary>
	/// When true, the loader sets every class flag except reaper and sets coins to 100000, but only
	/// in memory, because this happens after the loader's Save.
	/// </summary>
	public bool isTestMode = false;
	/// <summary>
	/// Both currencies are stored under the keys coins and ingots; AddMoedas and AddIngot change
	/// them by a delta rather than setting them.
	/// </summary>
	public int coins = 0;
	public int ingots = 0;
	public bool audioOn = true;

	/// <summary>
	/// Unlock flags are loaded from keys named has plus the class, except magician, which uses
	/// hasMage, and crossbow, which uses hasCross; a stored value counts as unlocked only when it
	/// equals 1.
	/// </summary>
	public bool templar = false;
	public bool magician = false;
	public bool crossbow = false;
	public bool reaper = false;
	public bool pirate = false;
	public bool pirateCaptain = false;
	public bool headsman = false;
	public bool blackguard = false;
	public bool viking = false;
	public bool vikingKing = false;


	/// <summary>
	/// Skill levels are not read from or written to PlayerPrefs in this class; AtualizaValores
	/// turns them into the derived values below.
	/// </summary>
	public int skillWarr = 1;
	public int skillScor = 1;
	public int skillArch = 1;
	public int skillTemplar = 0;
	public int skillMagician = 0;
	public int skillCrossb = 0;
	/// <summary>
	/// Consumable counts are changed only by adding through SaveHpPotion, SaveManaPotion and
	/// SaveAngelWing, which also persist them.
	/// </summary>
	public int hpPotion = 0;
	public int manaPotion = 0;
	public int angelWing = 0;
	/// <summary>
	/// Records are private, so reads go through GetBossRecord and GetDistanceRecord and writes go
	/// through the setters, which also persist them.
	/// </summary>
	private int bossRecord = 0;
	private int distanceRecord = 0;

	/// <summary>
	/// These three start at the values AtualizaValores gives for level 1.
	/// </summary>
	public int skillWarrDmg = 15;
	public int skillScorDmg = 15;
	public int skillArchDmg = 5;

	public int skillWarrMax = 5;
	public int skillScorMax = 5;
	public int skillArchMax = 5;

	public int skillTemplarTime = 10;
	public int skillMagicianDrgs = 5;
	public int skillCrossbTime = 10;


	/// <summary>
	/// Stored with PlayerPrefs.SetFloat, unlike the integer distanceRecord.
	/// </summary>
	public float maxDistance = 0f;
	/// <summary>
	/// Loaded with a default of 1 and raised to at least 1 after loading.
	/// </summary>
	public int initialLevel = 1;

	public int maxLevelReaper = 0;
	public int maxLevelChar = 0;

	/// <summary>
	/// Holds the ForgedItens name set by EquipItem, or the empty string when nothing is equipped.
	/// </summary>
	public string amuletEquipped = string.Empty;
	public string ringEquipped = string.Empty;

	/// <summary>
	/// Defaults to 0; DontShowAds sets it to 1 and persists it.
	/// </summary>
	public int showAds = 0;
    /// <summary>
    /// Holds the text form of a DateTime made by DateTime.ToString, stored under the key
    /// dailyTeasureFixed, so its format follows the current culture.
    /// </summary>
    public string dailyTeasure;

    /// <summary>
    /// Ownership flags for forged items, each stored under a PlayerPrefs key equal to the field
    /// name and set by UnlockItem.
    /// </summary>
    public bool LuckyAmuletOfSword = false;
    public bool LuckyAmuletOfStaff = false;
    public bool LuckyAmuletOfBow = false;
    public bool SpiritRing = false;
    public bool FortitudeRing = false;
    public bool MasterRing = false;
    public bool LuckyAmuletOfCutless = false;
    public bool LuckyAmuletOfBardiche= false;
    public bool LuckyAmuletOfAxe = false;

    /// <summary>
    /// Backing field of Instancia; it holds the first GameCore to run Awake.
    /// </summary>
    static GameCore instancia;

	/// <summary>
	/// Must be assigned, because the loader ends by starting loading.GoToScene.
	/// </summary>
	public Loading loading;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// StartCoroutine runs a coroutine up to its first yield at once, so the store and the save
	/// finish before this returns.
	/// </summary>
	public void EquipItem(ForgedItens item)
	{
		StartCoroutine(_EquipItem(item));
	}

	IEnumerator _EquipItem(ForgedItens item)
	{
		// The slot is chosen from the enum name. A name containing Amulet goes to the amulet slot;
		// otherwise a name containing Ring goes to the ring slot; any other item changes nothing,
		// although Save still runs.
		if (item.ToString().Contains("Amulet"))
		{
			amuletEquipped = item.ToString();
			 PlayerPrefs.SetString("amuletEquipped", amuletEquipped);
		} else 
		if (item.ToString().Contains("Ring"))
		{
			ringEquipped = item.ToString();
			PlayerPrefs.SetString("ringEquipped", ringEquipped);
		}
		PlayerPrefs.Save();
		yield return null;
	}

    /// <summary>
    /// Uses the same pattern as EquipItem: the unlock and save finish before this returns.
    /// </summary>
    public void UnlockClasse(Classe _selectedClasse)
    {
        StartCoroutine(_UnlockClasse(_selectedClasse));
    }

    IEnumerator _UnlockClasse(Classe cl)
    {
        Debug.Log("_UnlockClasse " + cl.ToString());
        // Only these nine classes are persisted; a Classe value without a case changes no flag,
        // but Save still runs.
        switch (cl)
        {
            case Classe.Templar:
                PlayerPrefs.SetInt("hasTemplar", 1);
                templar = true;
                break;
            case Classe.Magician:
                PlayerPrefs.SetInt("hasMage", 1);
                magician = true;
                break;
            case Classe.Crossbowman:
                PlayerPrefs.SetInt("hasCross", 1);
                crossbow = true;
                break;
            case Classe.Pirate:
                PlayerPrefs.SetInt("hasPirate", 1);
                pirate = true;
                break;
            case Classe.PirateCaptain:
                PlayerPrefs.SetInt("hasPirateCaptain", 1);
                pirateCaptain = true;
                break;
            case Classe.Headsman:
                PlayerPrefs.SetInt("hasHeadsman", 1);
               headsman = true;
                break;
            case Classe.Blackguard:
                PlayerPrefs.SetInt("hasBlackguard", 1);
                blackguard = true;
                break;
            case Classe.Viking:
                PlayerPrefs.SetInt("hasViking", 1);
                viking = true;
                break;
            case Classe.VikingKing:
                PlayerPrefs.SetInt("hasVikingKing", 1);
                vikingKing = true;
                break;

        }
        PlayerPrefs.Save();
        yield return null;
    }


    public void UnlockItem(ForgedItens item)
    {
        StartCoroutine(_UnlockItem(item));
    }

    IEnumerator _UnlockItem(ForgedItens item)
    {
        // Each case writes 1 under the key named like the field; the loader reads the key back and
        // compares it with 1.
        switch (item)
        {
            case ForgedItens.LuckyAmuletOfSword:
                PlayerPrefs.SetInt("LuckyAmuletOfSword", 1);
                LuckyAmuletOfSword= true;
                break;
            case ForgedItens.LuckyAmuletOfBow:
                PlayerPrefs.SetInt("LuckyAmuletOfBow", 1);
                LuckyAmuletOfBow = true;
                break;
            case ForgedItens.LuckyAmuletOfStaff:
                PlayerPrefs.SetInt("LuckyAmuletOfStaff", 1);
                LuckyAmuletOfStaff= true;
                break;
            case ForgedItens.FortitudeRing:
                PlayerPrefs.SetInt("FortitudeRing", 1);
                FortitudeRing= true;
                break;
            case ForgedItens.SpiritRing:
                PlayerPrefs.SetInt("SpiritRing", 1);
                SpiritRing = true;
                break;
            case ForgedItens.MasterRing:
                PlayerPrefs.SetInt("MasterRing", 1);
                MasterRing= true;
                break;
            case ForgedItens.LuckyAmuletOfCutless:
                PlayerPrefs.SetInt("LuckyAmuletOfCutless", 1);
                LuckyAmuletOfCutless= true;
                break;
            case ForgedItens.LuckyAmuletOfBardiche:
                PlayerPrefs.SetInt("LuckyAmuletOfBardiche", 1);
                LuckyAmuletOfBardiche=true;
                break;
            case ForgedItens.LuckyAmuletOfAxe:
                PlayerPrefs.SetInt("LuckyAmuletOfAxe", 1);
                LuckyAmuletOfAxe=true;
                break;
        }
        PlayerPrefs.Save();
        yield return null;
    }


    //******* Atualiza pontos do personagens ********

    public void AtualizaValores()
	{

		// Reduces to 14 + n squared for level n: level 1 gives 15, level 3 gives 15 + 2 * 4 = 23
		// and level 5 gives 15 + 4 * 6 = 39.
		skillWarrDmg = 15 + ((skillWarr - 1) * (3 + (skillWarr - 2)));
		skillScorDmg =15 + ((skillScor - 1) * (3 + (skillScor - 2)));
		// Reduces to 5 + (n - 1) squared: level 1 gives 5, level 3 gives 9 and level 5 gives 21.
		skillArchDmg = 5 + ((skillArch - 1) * (1 + (skillArch - 2)));
		// Reduces to 10 + n * (n - 1), so both level 0 and level 1 give 10, since (0 - 1) * 0 is
		// 0; level 3 gives 16.
		skillTemplarTime = 10 + ((skillTemplar -1) * (2 + (skillTemplar - 2)));
		// Fixed, whatever skillMagician is.
		skillMagicianDrgs = 6;
		skillCrossbTime = 10 + ((skillCrossb - 1) * (2 + (skillCrossb - 2)));
	}

	/// <summary>
	/// The static access point; the setter is public, so any code can replace the instance.
	/// </summary>
	public static GameCore Instancia
	{
		get{return instancia;}
		set{instancia = value;}
	}

	void Awake()
	{
		// The first GameCore to wake claims Instancia; a later one destroys its own GameObject.
		if(Instancia != null)
		{
			Debug.Log("--------------------------------- chamou destroy awake gamecore");
			Destroy(this.gameObject);
		}
		else
		{

			Instancia = this;
		}
		createPlayerprefsKeys ();
	}

	/// <summary>
	/// Stores the date in the same culture-dependent text form that the loader writes for its
	/// default.
	/// </summary>
	public void SetDailyTeasureDate(System.DateTime date)
	{
        PlayerPrefs.SetString("dailyTeasureFixed", date.ToString());
        dailyTeasure = date.ToString();
        PlayerPrefs.Save();
	}
	
    /// <summary>
    /// Persists the ads setting as 1 at once.
    /// </summary>
    public void DontShowAds()
    {
		PlayerPrefs.SetInt("showAds", 1);
        showAds = 1;
        PlayerPrefs.Save();
    }
	/// <summary>
	/// Every key follows one pattern: load it if present, otherwise write the default and use that,
	/// so after this runs each key exists. Boolean flags are stored as ints and only 1 reads as
	/// true. A single Save near the end flushes all the defaults.
	/// </summary>
	private void createPlayerprefsKeys()
	{

		if( PlayerPrefs.HasKey("amuletEquipped"))
		{
			amuletEquipped = PlayerPrefs.GetString("amuletEquipped");
		}else{
			PlayerPrefs.SetString("amuletEquipped",string.Empty);
			amuletEquipped = string.Empty;
		}

		if( PlayerPrefs.HasKey("ringEquipped"))
		{
			ringEquipped = PlayerPrefs.GetString("ringEquipped");
		}else{
			PlayerPrefs.SetString("ringEquipped",string.Empty);
			ringEquipped = string.Empty;
		}



        //ADQUIRIDOS


        if (PlayerPrefs.HasKey("LuckyAmuletOfAxe"))
        {
            LuckyAmuletOfAxe = PlayerPrefs.GetInt("LuckyAmuletOfAxe") == 1;
        } else {
			PlayerPrefs.SetInt("LuckyAmuletOfAxe",0);
			LuckyAmuletOfAxe = false;
		}


        if (PlayerPrefs.HasKey("LuckyAmuletOfBardiche"))
        {
            LuckyAmuletOfBardiche= PlayerPrefs.GetInt("LuckyAmuletOfBardiche") == 1;
        } else {
			PlayerPrefs.SetInt("LuckyAmuletOfBardiche",0);
			LuckyAmuletOfBardiche = false;
		}


        if (PlayerPrefs.HasKey("LuckyAmuletOfCutless"))
        {
            LuckyAmuletOfCutless = PlayerPrefs.GetInt("LuckyAmuletOfCutless") == 1;
        } else {
			PlayerPrefs.SetInt("LuckyAmuletOfCutless",0);
			LuckyAmuletOfCutless = false;
		}

        if (PlayerPrefs.HasKey("LuckyAmuletOfSword"))
        {
            LuckyAmuletOfSword = PlayerPrefs.GetInt("LuckyAmuletOfSword") == 1;
        }  else {
			PlayerPrefs.SetInt("LuckyAmuletOfSword",0);
			LuckyAmuletOfSword = false;
		}

        if (PlayerPrefs.HasKey("LuckyAmuletOfStaff"))
        {
            LuckyAmuletOfStaff = PlayerPrefs.GetInt("LuckyAmuletOfStaff") == 1;
        } else {
			PlayerPrefs.SetInt("LuckyAmuletOfStaff",0);
			LuckyAmuletOfStaff = false;
		}


        if (PlayerPrefs.HasKey("LuckyAmuletOfBow"))
        {
            LuckyAmuletOfBow = PlayerPrefs.GetInt("LuckyAmuletOfBow") == 1;
        } else {
			PlayerPrefs.SetInt("LuckyAmuletOfBow",0);
			LuckyAmuletOfBow = false;
		}

        if (PlayerPrefs.HasKey("SpiritRing"))
        {
            SpiritRing = PlayerPrefs.GetInt("SpiritRing") == 1;
        }else {
			PlayerPrefs.SetInt("SpiritRing",0);
			SpiritRing = false;
		}


        if (PlayerPrefs.HasKey("FortitudeRing"))
        {
            FortitudeRing = PlayerPrefs.GetInt("FortitudeRing") == 1;
        } else {
			PlayerPrefs.SetInt("FortitudeRing",0);
			FortitudeRing = false;
		}


        if (PlayerPrefs.HasKey("MasterRing"))
        {
            MasterRing = PlayerPrefs.GetInt("MasterRing") == 1;
        }else {
			PlayerPrefs.SetInt("MasterRing",0);
			MasterRing = false;
		}


        if (PlayerPrefs.HasKey("dailyTeasureFixed"))
        {
            dailyTeasure = PlayerPrefs.GetString("dailyTeasureFixed");
            Debug.Log(" DATA SALVA NO PREFS " + dailyTeasure);
        }else {

            // A fixed early default date, used for a player with no stored date.
            var date = new System.DateTime(2000, 01, 01, 00, 00, 00);
            PlayerPrefs.SetString("dailyTeasureFixed", date.ToString());
            dailyTeasure = date.ToString();
        }

        if (PlayerPrefs.HasKey("showAds"))
        {
            showAds = PlayerPrefs.GetInt("showAds");
        } else {
			PlayerPrefs.SetInt("showAds",0);
			showAds = 0;
		}


        if (PlayerPrefs.HasKey("distanceRecord"))
        {
            distanceRecord = PlayerPrefs.GetInt("distanceRecord");

        } else {
			PlayerPrefs.SetInt("distanceRecord",0);
			distanceRecord = 0;
		}

		if(PlayerPrefs.HasKey("bossRecord"))
		{
			bossRecord = PlayerPrefs.GetInt ("bossRecord");

		} else {
			PlayerPrefs.SetInt ("bossRecord", 0);
			bossRecord = 0;
		}

		if (PlayerPrefs.HasKey ("ingots")) 
		{
			ingots = PlayerPrefs.GetInt ("ingots");
		}else{
			PlayerPrefs.SetInt ("ingots", 0);
			ingots = 0;
		}
		
		if (PlayerPrefs.HasKey("coins")) 
		{
			coins = PlayerPrefs.GetInt ("coins");
		}else{
			PlayerPrefs.SetInt("coins", 0);
			coins = 0;
		}


		if (PlayerPrefs.HasKey ("hpPotion")) 
		{
			hpPotion = PlayerPrefs.GetInt ("hpPotion");
		} else {
			PlayerPrefs.SetInt ("hpPotion", 0);
			hpPotion = 0;
		}

		
		if (PlayerPrefs.HasKey ("manaPotion")) 
		{
			manaPotion = PlayerPrefs.GetInt ("manaPotion");
		} else {
			PlayerPrefs.SetInt ("manaPotion", 0);
			manaPotion = 0;
		}
		if (PlayerPrefs.HasKey ("angelWing")) 
		{
			angelWing = PlayerPrefs.GetInt ("angelWing");
		} else {
			PlayerPrefs.SetInt ("angelWing", 0);
			angelWing = 0;
		}

		if (PlayerPrefs.HasKey("hasTemplar"))
		{
			templar = PlayerPrefs.GetInt ("hasTemplar") == 1 ;
		} else {
			PlayerPrefs.SetInt ("hasTemplar", 0);
			templar = false;
		}

		if (PlayerPrefs.HasKey ("hasMage")) 
		{
			magician = PlayerPrefs.GetInt ("hasMage")== 1 ;
		} else {
			PlayerPrefs.SetInt ("hasMage", 0);
			magician = false;
		}

		if (PlayerPrefs.HasKey("hasCross"))
		{
			crossbow = PlayerPrefs.GetInt ("hasCross")== 1 ;
		} else {
			PlayerPrefs.SetInt ("hasCross", 0);
			crossbow = false;
		}

		if (PlayerPrefs.HasKey ("hasReaper")) 
		{
			reaper = PlayerPrefs.GetInt ("hasReaper") == 1 ;
		} else {
			PlayerPrefs.SetInt ("hasReaper", 0);
			reaper = false;
		}

		if (PlayerPrefs.HasKey ("hasPirate")) 
		{
			pirate = PlayerPrefs.GetInt ("hasPirate") == 1 ;
		} else {
			PlayerPrefs.SetInt ("hasPirate", 0);
			pirate = false;
		}


		if (PlayerPrefs.HasKey ("hasPirateCaptain")) 
		{
			pirateCaptain = PlayerPrefs.GetInt ("hasPirateCaptain") == 1 ;
		} else {
			PlayerPrefs.SetInt ("hasPirateCaptain", 0);
			pirateCaptain= false;
		}


		if (PlayerPrefs.HasKey ("hasHeadsman")) 
		{
			headsman = PlayerPrefs.GetInt ("hasHeadsman") == 1 ;
		} else {
			PlayerPrefs.SetInt ("hasHeadsman", 0);
			headsman = false;
		}


		if (PlayerPrefs.HasKey ("hasBlackguard")) 
		{
			blackguard = PlayerPrefs.GetInt ("hasBlackguard") == 1 ;
		} else {
			PlayerPrefs.SetInt ("hasBlackguard", 0);
			blackguard = false;
		}


		if (PlayerPrefs.HasKey ("hasViking")) 
		{
			viking = PlayerPrefs.GetInt ("hasViking") == 1 ;
		} else {
			PlayerPrefs.SetInt ("hasViking", 0);
			viking= false;
		}


		if (PlayerPrefs.HasKey ("hasVikingKing")) 
		{
			vikingKing = PlayerPrefs.GetInt ("hasVikingKing") == 1 ;
		} else {
			PlayerPrefs.SetInt ("hasVikingKing", 0);
			vikingKing = false;
		}



		if (PlayerPrefs.HasKey ("maxLevelReaper")) 
		{
			maxLevelReaper = PlayerPrefs.GetInt ("maxLevelReaper");
		} else {
			PlayerPrefs.SetInt ("maxLevelReaper", 0);
			maxLevelReaper = 0;
		}


		if (PlayerPrefs.HasKey ("maxLevelChar")) 
		{
			maxLevelChar = PlayerPrefs.GetInt ("maxLevelChar");
		} else {
			PlayerPrefs.SetInt ("maxLevelChar", 0);
			maxLevelChar = 0;
		}


		if (PlayerPrefs.HasKey ("maxDistance")) 
		{
			maxDistance = PlayerPrefs.GetFloat ("maxDistance");
		} else {
			PlayerPrefs.SetFloat ("maxDistance", 0f);
			maxDistance = 0f;
		}
		if (PlayerPrefs.HasKey ("initialLevel")) 
		{
			initialLevel = PlayerPrefs.GetInt ("initialLevel");
		} else {
			PlayerPrefs.SetInt ("initialLevel", 1);
			initialLevel = 1;
		}
		if (PlayerPrefs.HasKey ("audioOn")) 
		{
			audioOn = PlayerPrefs.GetInt ("audioOn") == 1;
		} else {
			// Audio defaults to on, unlike the other flags, which default to off.
			PlayerPrefs.SetInt ("audioOn", 1);
			audioOn = true;
		}

		// The clamp and the test overrides below come after this Save, so they change only memory.
		PlayerPrefs.Save ();

		// Guards against a stored initialLevel below 1; for example, 0 becomes 1 in memory.
		if (initialLevel < 1) 
		{
			initialLevel = 1;
		}
		if (isTestMode) 
		{
			crossbow = true;
			templar = true;
			magician = true;
			pirate = true; pirateCaptain = true; 
			headsman = true; blackguard = true;
			viking = true; vikingKing = true;
			coins = 100000;
		}

		// Loading the main menu starts only after all values are in memory.
		StartCoroutine(loading.GoToScene("mainMenu"));
	}

	/// <summary>
	/// Raises the starting level by one and persists it at once.
	/// </summary>
	public void initialLevelUp()
	{
		initialLevel++;
		PlayerPrefs.SetInt ("initialLevel", initialLevel);
		PlayerPrefs.Save();
	}

	public int GetBossRecord()
	{
		return bossRecord;
	}

	/// <summary>
	/// Saves the record and keeps bossRecord in memory in step with it.
	/// </summary>
	public void SetBossRecord(int val)
	{
		bossRecord = val;
		PlayerPrefs.SetInt("bossRecord",val);
		PlayerPrefs.Save();
	}
	public int GetDistanceRecord()
	{
		return distanceRecord;
	}
	
	/// <summary>
	/// Like SetBossRecord, this keeps distanceRecord in memory in step with what is saved.
	/// </summary>
	public void SetDistanceRecord(int val)
	{
		distanceRecord = val;
		PlayerPrefs.SetInt("distanceRecord",val);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// qtd is added without bounds, so a negative value spends coins. With saveNow false, the new
	/// total stays in memory until a later call saves it; for example, AddMoedas(10, false) then
	/// AddMoedas(5) writes both additions.
	/// </summary>
	public void AddMoedas(int qtd, bool saveNow = true)
	{
		coins += qtd;
		if(saveNow)
		{
			StartCoroutine (SaveCoins ());
		}
	}
	/// <summary>
	/// Always persists at once, unlike AddMoedas.
	/// </summary>
	public void AddIngot(int qtd)
	{
		ingots += qtd;
		StartCoroutine (SaveIngot ());
	}


	/// <summary>
	/// Adds i to the count rather than replacing it, so a negative i uses up potions.
	/// </summary>
	public void SaveHpPotion(int i)
	{
		hpPotion += i;
		StartCoroutine (saveHpPotion ());
	}
	
	/// <summary>
	/// Writes the current count; the single yield only makes this a coroutine, because the work is
	/// done before it.
	/// </summary>
	IEnumerator saveHpPotion()
	{
		PlayerPrefs.SetInt ("hpPotion", hpPotion);
		PlayerPrefs.Save ();
		
		yield return null;
	}
	
	public void SaveManaPotion(int i)
	{
		manaPotion += i;
		StartCoroutine (saveManaPotion ());
	}

	IEnumerator saveManaPotion()
	{
		PlayerPrefs.SetInt ("manaPotion", manaPotion);
		PlayerPrefs.Save ();
		
		yield return null;
	}

	public void SaveAngelWing(int i)
	{
		angelWing += i;
		StartCoroutine (saveAngelWing ());
	}

	IEnumerator saveAngelWing()
	{
		PlayerPrefs.SetInt ("angelWing", angelWing);
		PlayerPrefs.Save ();
		
		yield return null;
	}
	
	IEnumerator SaveIngot()
	{
		PlayerPrefs.SetInt ("ingots", ingots);
		PlayerPrefs.Save ();
		
		yield return null;
	}
	
	IEnumerator SaveCoins()
	{
		PlayerPrefs.SetInt ("coins", coins);
		PlayerPrefs.Save ();
		
		yield return null;
	}

	
	// Update is called once per frame
	void Update () {
	
	}

}
