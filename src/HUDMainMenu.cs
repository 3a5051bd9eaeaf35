/*
 * Drives the main menu scene: it swaps menu panels on button presses, runs a twelve-hour free
 * daily treasure chest, sells seven store products through OpenIAB and can show a Chartboost
 * interstitial before leaving for the dungeon scene. Start maps the SKUs and initializes the store
 * for Google Play. Once billing is reported as supported, an inventory query fills the price
 * labels. A successful purchase is consumed and its rewards are written to GameCore.Instancia.
 * Pressing Play either shows a cached interstitial, whose dismiss, close or click callback then
 * continues, or goes straight to ContinueToStage, which starts the run animation and, three
 * seconds later, the scene load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using OnePF;
using ChartboostSDK;

public class HUDMainMenu : MonoBehaviour {

	public Animation animPlayer;
	/// <summary>
	/// True once ContinueToStage has run; Update then moves the player forward instead of holding
	/// the idle clip.
	/// </summary>
	private bool animando;

	private Transform transPlayer;

	public GameObject panelMain;
	public GameObject panelClasses;
	public GameObject panelShop;
	public GameObject panelTeasures;
	public GameObject panelForge;
	public GameObject panelAchievs;

	public Loading loading;
	public PopUp popUpMsg;

	public HUDShop _HUDShop;

	/// <summary>
	/// False while the daily chest is on cooldown. Update recomputes it only while it is false, so
	/// once it turns true it stays true until PressedTreasureChest clears it.
	/// </summary>
	public bool treasureFree;

	/// <summary>
	/// Shows either the remaining cooldown as hours:minutes:seconds or the free-treasure text.
	/// </summary>
	public Text treasureTime;

	// products sku
	private const string COINS_2000 = "coins2000";
	/// <summary>
	/// Each SKU string is mapped to itself for the Google store in Start, queried in
	/// billingSupportedEvent and matched by the case labels in purchaseSucceededEvent, so all three
	/// places must agree.
	/// </summary>
	private const string TEMPLARPACK = "warriorpack";
	private const string MAGICIANPACK = "sorcererpack";
	private const string CROSSBOWMANPACK = "archerpack";
	private const string PIRATEPACK = "piratepack";
	private const string HEADSMANPACK = "headsmanpack";
	private const string VIKINGPACK = "vikingpack";

	/// <summary>
	/// Price labels, filled from the store's SKU details in queryInventorySucceededEvent; until
	/// then they keep whatever text the scene gives them.
	/// </summary>
	public Text coins2000;
	public Text warriorpack;
	public Text sorcererpack;
	public Text archerpack;
	public Text piratepack;
	public Text headsmanpack;
	public Text vikingpack;

	// private members
	private string _label = string.Empty;
	private bool _isInitialized;
	private Inventory _inventory;
	/// <summary>
	/// Set when Chartboost reports a cached interstitial; PressedPlay shows an ad only after this.
	/// </summary>
	private bool canCallAds;


	void Awake(){
		
	}

	void Start () {
		// Restores normal time scale; WaitForSeconds in goToStage and ShowPrize runs on scaled
		// time, so a zero scale would stall them.
		Time.timeScale = 1f;

		transPlayer = animPlayer.transform;

		// Both clips loop so the idle pose and the run toward the stage keep playing for as long
		// as needed.
		animPlayer ["corrida"].wrapMode = WrapMode.Loop;
		animPlayer ["parado"].wrapMode = WrapMode.Loop;
		animPlayer.Play ("parado");

		// Each SKU is mapped to the same name on the Google store, and the mappings are set before
		// OpenIAB.init.
		OpenIAB.mapSku (COINS_2000, OpenIAB_Android.STORE_GOOGLE, COINS_2000);
		OpenIAB.mapSku (TEMPLARPACK, OpenIAB_Android.STORE_GOOGLE, TEMPLARPACK);
		OpenIAB.mapSku (MAGICIANPACK, OpenIAB_Android.STORE_GOOGLE, MAGICIANPACK);
		OpenIAB.mapSku (CROSSBOWMANPACK, OpenIAB_Android.STORE_GOOGLE, CROSSBOWMANPACK);
		OpenIAB.mapSku (PIRATEPACK, OpenIAB_Android.STORE_GOOGLE, PIRATEPACK);
		OpenIAB.mapSku (HEADSMANPACK, OpenIAB_Android.STORE_GOOGLE, HEADSMANPACK);
		OpenIAB.mapSku (VIKINGPACK, OpenIAB_Android.STORE_GOOGLE, VIKINGPACK);

		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

		// Store options: look up the installing store first, limit and prefer Google Play, check
		// inventory on init and verify purchases with the store key.
		var options = new Options ();
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		options.availableStoreNames = new [] {OpenIAB_Android.STORE_GOOGLE};
		options.checkInventory = true;
		options.prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
		options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		options.storeKeys.Add (OpenIAB_Android.STORE_GOOGLE, key);
		// Initialization reports back through billingSupportedEvent, which is already attached
		// because OnEnable runs before Start.
		OpenIAB.init (options);
	}
	
	void Update () {
		// While running, the player moves forward 5 units per second along its own forward axis.
		if (animando) {
			transPlayer.Translate (Vector3.forward * 5f * Time.deltaTime);
		} else {
			animPlayer.Play ("parado");
		}

		// Cooldown check, repeated every frame until the chest is free. The stored date plus half
		// a day is the next free time: a stored 08:00 gives 20:00, and at 15:30 the label reads
		// 4:30:0, since the parts are not zero-padded.
		if (!treasureFree) {
			System.DateTime d = new System.DateTime ();
			// If the stored string is missing or does not parse, TryParse leaves d at
			// DateTime.MinValue, so d plus half a day is long past and the chest counts as free at
			// once.
			System.DateTime.TryParse (GameCore.Instancia.dailyTeasure, out d);

			d = d.AddDays (0.5f);

			// Negative when d is earlier than now, meaning the twelve hours have passed.
			int result = d.CompareTo (System.DateTime.Now);

			if (result < 0) {
				treasureFree = true;
				treasureTime.text = "Free Treasure";
			} else {
				treasureFree = false;

				System.TimeSpan t = d.Subtract (System.DateTime.Now);

				treasureTime.text = t.Hours + ":" + t.Minutes + ":" + t.Seconds;

			}
		}
	}

	/// <summary>
	/// Lets the run animation play for three seconds of scaled time before showing the loading
	/// screen and starting the asynchronous load of the dungeon scene.
	/// </summary>
	private IEnumerator goToStage(){
		yield return new WaitForSeconds(3f);

		loading.gameObject.SetActive(true);
		StartCoroutine(loading.GoToScene("dungeon"));
	}

	/// <summary>
	/// Opens the chest panel only when the treasure is free; otherwise the press does nothing.
	/// </summary>
	public void PressedTreasure(){
		if (treasureFree) {
			panelTeasures.gameObject.SetActive (true);
			return;
		} else {
			return;
		}
	}

	// purchases
	public void TryBuyCoins2000(){
		//product code == item code
		OpenIAB.purchaseProduct (COINS_2000, string.Empty);
	}

	/// <summary>
	/// Each TryBuy method starts a store purchase for one SKU; the outcome arrives later through
	/// purchaseSucceededEvent or purchaseFailedEvent.
	/// </summary>
	public void TryBuyTemplarPack(){
		//product code == item code
		OpenIAB.purchaseProduct (TEMPLARPACK, string.Empty);
	}

	public void TryBuyMagePack(){
		//product code == item code
		OpenIAB.purchaseProduct (MAGICIANPACK, string.Empty);
	}

	public void TryBuyCrossbPack(){
		//product code == item code
		OpenIAB.purchaseProduct (CROSSBOWMANPACK, string.Empty);
	}

	public void TryBuyPiratePack(){
		//product code == item code
		OpenIAB.purchaseProduct (PIRATEPACK, string.Empty);
	}

	public void TryBuyHeadsmanPack(){
		//product code == item code
		OpenIAB.purchaseProduct (HEADSMANPACK, string.Empty);
	}
	public void TryBuyVikingPack(){
		//product code == item code
		OpenIAB.purchaseProduct (VIKINGPACK, string.Empty);
	}

	/// <summary>
	/// Opening the chest stamps the current time as the new daily-treasure date and clears
	/// treasureFree, which makes Update start the twelve-hour countdown again. Does nothing while
	/// the chest is on cooldown.
	/// </summary>
	public void PressedTreasureChest(GameObject go){
		if (!treasureFree)
			return;
		
		// Expects the chest object to carry an Animation with an "open" clip.
		Animation anim = go.GetComponent<Animation> (); 

		anim.Play ("open");

		Debug.Log ("DATA SALVA: " + System.DateTime.Now.ToString ());
		GameCore.Instancia.SetDailyTeasureDate (System.DateTime.Now);
		this.treasureFree = false;

		StartCoroutine (ShowPrize ());
	}

	IEnumerator ShowPrize(){
		
		// One-second pause so the open animation is seen before the panel closes.
		yield return new WaitForSeconds (1f);

		panelTeasures.gameObject.SetActive (false);

		// The integer Range excludes its upper bound, so rand is 0 to 3 and each of the four
		// prizes is equally likely; the default branch is never taken.
		int rand = Random.Range (0, 4);

		switch (rand) {
		case 0:
			popUpMsg.ShowMensg ("\nYou won\n50 coins today!" + "\n\n" + "Nice!!");
			GameCore.Instancia.AddMoedas (50, true);
			break;
		case 1:
			popUpMsg.ShowMensg ("\nYou won a\nHealth Potion today!" + "\n\n" + "A toast!!");
			GameCore.Instancia.SaveHpPotion (1);
			break;
		case 2:
			popUpMsg.ShowMensg ("\nYou won a\nMana Potion today!" + "\n\n" + "Cast Spells!!");
			GameCore.Instancia.SaveManaPotion (1);
			break;
		case 3:
			popUpMsg.ShowMensg ("\nYou won a\nAngel Wing!" + "\n\n" + "Holy lucky!!");
			GameCore.Instancia.SaveAngelWing (1);
			break;
		default:
			break;
		}
			
	}

	public void PressedFacebook(){
		Application.OpenURL ("https://www.facebook.com/examplegamepage");
	}

	public void PressedBackFromClasses(){
		panelMain.gameObject.SetActive (true);
		panelClasses.gameObject.SetActive (false);
	}
	public void PressedBackFromForge(){
		panelMain.gameObject.SetActive (true);
		panelForge.gameObject.SetActive (false);
	}
	public void PressedBackFromAchievs(){
		panelMain.gameObject.SetActive (true);
		panelAchievs.gameObject.SetActive (false);
	}

	public void PressedBackFromShop(){
		panelMain.gameObject.SetActive (true);
		panelShop.gameObject.SetActive (false);
	}

	public void PressedShopFromClasses(){
		panelShop.gameObject.SetActive (true);
		panelClasses.gameObject.SetActive (false);
	}

	public void PressedClasses(){
		panelMain.gameObject.SetActive (false);
		panelClasses.gameObject.SetActive (true);
	}

	public void PressedShop(){
		panelMain.gameObject.SetActive (false);
		panelShop.gameObject.SetActive (true);
	}
	public void PressedAchievs(){
		panelMain.gameObject.SetActive (false);
		panelAchievs.gameObject.SetActive (true);
	}
	public void PressedForge(){
		panelMain.gameObject.SetActive (false);
		panelForge.gameObject.SetActive (true);
	}

	public void PressedRestoreTrans(){
		OpenIAB.restoreTransactions ();
	}

	// nav buttons
	public void PressedPlay () {

		// An ad plays only when GameCore.Instancia.showAds is 0 and an interstitial has been
		// cached; otherwise the stage starts at once. When the ad is shown, the stage starts from
		// the dismiss, close or click callback, not here.
		if (GameCore.Instancia.showAds == 0) {
			if (canCallAds) {
				Chartboost.showInterstitial (CBLocation.Default);
			} else {
				ContinueToStage ();
			}
		} else {
			ContinueToStage ();
		}
	}

	/// <summary>
	/// Starts the run: Update begins moving the player, the main panel hides and goToStage loads
	/// the dungeon after three seconds.
	/// </summary>
	private void ContinueToStage(){
		animando = true;
		animPlayer.Play ("corrida");

		panelMain.gameObject.SetActive (false);

		StartCoroutine (goToStage ());
	}

	/// <summary>
	/// Attaching here rather than in Start puts the billing handlers in place before OpenIAB.init
	/// can report back.
	/// </summary>
	void OnEnable() {
		// Listen to all impression-related events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;

		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	/// <summary>
	/// Detaches the same handlers OnEnable attached, so none keeps pointing at this component while
	/// it is disabled, then unbinds the store service.
	/// </summary>
	void OnDisable() {
		// Remove all event handlers
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;

		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

		OpenIAB.unbindService ();
	}

	/// <summary>
	/// A load failure only logs; canCallAds keeps its value.
	/// </summary>
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
		Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}

	/// <summary>
	/// Dismiss, close and click each continue to the stage, so the player leaves the menu whichever
	/// way the ad ends.
	/// </summary>
	void didDismissInterstitial(CBLocation location) {
		Debug.Log("didDismissInterstitial: " + location);

		ContinueToStage ();
	}

	void didCloseInterstitial(CBLocation location) {
		Debug.Log("didCloseInterstitial: " + location);

		ContinueToStage ();
	}

	void didClickInterstitial(CBLocation location) {
		Debug.Log("didClickInterstitial: " + location);

		ContinueToStage ();
	}

	/// <summary>
	/// Marks an interstitial as ready so the next Play press shows it.
	/// </summary>
	void didCacheInterstitial(CBLocation location) {
		Debug.Log("didCacheInterstitial: " + location);

		canCallAds = true;
	}

	/// <summary>
	/// Billing is available, so the details of all seven SKUs are queried; success fills the price
	/// labels.
	/// </summary>
	private void billingSupportedEvent() {
		_isInitialized = true;
		Debug.Log("billingSupportedEvent");
		OpenIAB.queryInventory(new[] { COINS_2000, TEMPLARPACK, MAGICIANPACK, CROSSBOWMANPACK, PIRATEPACK, HEADSMANPACK, VIKINGPACK });

	}

	private void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	/// <summary>
	/// Copies each SKU's price string into its label; a null inventory leaves the labels unchanged.
	/// </summary>
	private void queryInventorySucceededEvent(Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);
		if (inventory != null) {
			_label = inventory.ToString();
			_inventory = inventory;

			var skuDetails = _inventory.GetSkuDetails (COINS_2000);
			coins2000.text = skuDetails.Price;

			skuDetails = _inventory.GetSkuDetails (TEMPLARPACK);
			warriorpack.text = skuDetails.Price;

			skuDetails = _inventory.GetSkuDetails (MAGICIANPACK);
			sorcererpack.text = skuDetails.Price;

			skuDetails = _inventory.GetSkuDetails (CROSSBOWMANPACK);
			archerpack.text = skuDetails.Price;

			skuDetails = _inventory.GetSkuDetails (PIRATEPACK);
			piratepack.text = skuDetails.Price;

			skuDetails = _inventory.GetSkuDetails (HEADSMANPACK);
			headsmanpack.text = skuDetails.Price;

			skuDetails = _inventory.GetSkuDetails (VIKINGPACK);
			vikingpack.text = skuDetails.Price;
		}
	}

	private void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
		_label = error;
	}

	/// <summary>
	/// Each known SKU is consumed right after purchase so it can be bought again, then its rewards
	/// are granted: 2000 coins, or a class pack that unlocks one or two classes and one amulet and
	/// turns ads off. An SKU not in the switch gets no reward and is not consumed.
	/// </summary>
	private void purchaseSucceededEvent(Purchase purchase) {
		Debug.Log("purchaseSucceededEvent: " + purchase);
		_label = "PURCHASED:" + purchase.ToString();

		// consume product item
		// we switch statement to determine the type of item purchased
		switch (purchase.Sku) {
		case COINS_2000:
			OpenIAB.consumeProduct(purchase);
			popUpMsg.ShowMensg("Thanks for support\nthe game creators!" + "\n\n" + "You put 2000 coins" + "\n\n" + "in your backpack" + "\n\n" + " You are VERY RICH now!!");
			GameCore.Instancia.AddMoedas (2000, true);
			// Refreshes the shop's coin label, which HUDShop otherwise updates only in its own
			// handlers.
			_HUDShop.moneyLabel.text = GameCore.Instancia.coins + string.Empty;
			break;
		case TEMPLARPACK:
			OpenIAB.consumeProduct(purchase);
			popUpMsg.ShowMensg("Thanks for support" + "\n" + "the game creators!" + "\n\n" + "Templar class unlocked" + "\n\n" + "Sword amulet unlocked" + "\n\n" + " All ads removed!!");
			GameCore.Instancia.UnlockClasse (Classe.Templar);
			GameCore.Instancia.UnlockItem (ForgedItens.LuckyAmuletOfSword);
			GameCore.Instancia.DontShowAds ();
			break;
		case MAGICIANPACK:
			OpenIAB.consumeProduct(purchase);
			popUpMsg.ShowMensg("Thanks for support" + "\n" + "the game creators!" + "\n\n" + "Magician class unlocked" + "\n\n" + "Staff amulet unlocked" + "\n\n" + " All ads removed!!");
			GameCore.Instancia.UnlockClasse (Classe.Magician);
			GameCore.Instancia.UnlockItem (ForgedItens.LuckyAmuletOfStaff);
			GameCore.Instancia.DontShowAds ();
			break;
		case CROSSBOWMANPACK:
			OpenIAB.consumeProduct(purchase);
			popUpMsg.ShowMensg("Thanks for support" + "\n" + "the game creators!" + "\n\n" + "Crossbowman class unlocked" + "\n\n" + "Bow amulet unlocked" + "\n\n" + " All ads removed!!");
			GameCore.Instancia.UnlockClasse (Classe.Crossbowman);
			GameCore.Instancia.UnlockItem (ForgedItens.LuckyAmuletOfBow);
			GameCore.Instancia.DontShowAds ();
			break;
		case PIRATEPACK:
			OpenIAB.consumeProduct(purchase);
			popUpMsg.ShowMensg("Thanks for support" + "\n" + "the game creators!" + "\n\n" + "Pirate class unlocked" + "\n\n" + "Pirate Capitain class unlocked" + "\n\n" + "Cutless amulet unlocked" + "\n\n" + " All ads removed!!");
			GameCore.Instancia.UnlockClasse (Classe.Pirate);
			GameCore.Instancia.UnlockClasse (Classe.PirateCaptain);
			GameCore.Instancia.UnlockItem (ForgedItens.LuckyAmuletOfCutless);
			GameCore.Instancia.DontShowAds ();
			break;
		case HEADSMANPACK:
			OpenIAB.consumeProduct(purchase);
			popUpMsg.ShowMensg("Thanks for support" + "\n" + "the game creators!" + "\n\n" + "Headsman class unlocked" + "\n\n" + "Blackguard class unlocked" + "\n\n" + "Bardiche amulet unlocked" + "\n\n" + " All ads removed!!");
			GameCore.Instancia.UnlockClasse (Classe.Headsman);
			GameCore.Instancia.UnlockClasse (Classe.Blackguard);
			GameCore.Instancia.UnlockItem (ForgedItens.LuckyAmuletOfBardiche);
			GameCore.Instancia.DontShowAds ();
			break;
		case VIKINGPACK:
			OpenIAB.consumeProduct(purchase);
			popUpMsg.ShowMensg("Thanks for support" + "\n" + "the game creators!" + "\n\n" + "Viking class unlocked" + "\n\n" + "Viking King class unlocked" + "\n\n" + "Axe amulet unlocked" + "\n\n" + " All ads removed!!");
			GameCore.Instancia.UnlockClasse (Classe.Viking);
			GameCore.Instancia.UnlockClasse (Classe.VikingKing);
			GameCore.Instancia.UnlockItem (ForgedItens.LuckyAmuletOfAxe);
			GameCore.Instancia.DontShowAds ();
			break;
		}


	}

	private void purchaseFailedEvent(int errorCode, string errorMessage) {
		Debug.Log("purchaseFailedEvent: " + errorMessage);
		_label = "Purchase Failed: " + errorMessage;
	}

	private void consumePurchaseSucceededEvent(Purchase purchase) {
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		_label = "CONSUMED: " + purchase.ToString();
	}

	private void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
		_label = "Consume Failed: " + error;
	}
}
