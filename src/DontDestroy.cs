/*
 * Keeps this object alive across scene loads. On start it caches a Chartboost interstitial and
 * initializes Unity Ads where the platform supports them, otherwise it logs the lack of support.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using ChartboostSDK;

public class DontDestroy : MonoBehaviour {
	
	private const string REMOVE_ADS = "remove_ads";
	private const string COINS_500 = "coins_500";

	// Use this for initialization
	void Start () {
		Chartboost.cacheInterstitial( CBLocation.Default );
		
		// Inicializando propagandinhas.
		if ( Advertisement.isSupported ) 
		{
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_GAME_ID", false);
		} 
		else 
		{
			Debug.Log("Platform not supported");
		}
	}

	void Awake () {
		// Runs in Awake, before any Start, so the object is marked to survive before the first
		// scene change.
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update () {
	}
}
