/*
 * Fills the end-of-run screen each time it is enabled. It shows the remaining angel wings and
 * compares the run's boss kills and whole-metre distance with the stored records, saving and
 * announcing any new record.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDEnd : MonoBehaviour {

	public Text angelLabel;
	public Text recordsBossLabel;
	public Text recordsDistanceLabel;

	/// <summary>
	/// Static, so it persists across scene reloads; an interstitial ad shows at most on every other
	/// end screen, and only when showAds is 0.
	/// </summary>
	static bool showAdNext = true;

	// Use this for initialization
	void Start () {
	}

	void Update () {
	}

	void OnEnable () {

		if (showAdNext )
		{
			if (GameCore.Instancia.showAds == 0)
			{
				ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
				showAdNext = false;
			}
		}
		else
		{
			showAdNext = true;
		}

		angelLabel.text = GameCore.Instancia.angelWing + "";

		int bossRecord = GameCore.Instancia.GetBossRecord();
		int distanceRecord = GameCore.Instancia.GetDistanceRecord();

		if (Gameplay.Instancia.bossKilled > bossRecord)
		{
			GameCore.Instancia.SetBossRecord(Gameplay.Instancia.bossKilled);
			recordsBossLabel.text = "New Boss killed record:\n" + Gameplay.Instancia.bossKilled;
		}
		else
		{
			recordsBossLabel.text = "Boss killed record:\n" + bossRecord + "\nThis time: " + Gameplay.Instancia.bossKilled;
		}

		int distance = (int)Gameplay.Instancia.distancia;

		if (distance > distanceRecord)
		{
			GameCore.Instancia.SetDistanceRecord(distance);
			recordsDistanceLabel.text = "New distance record:\n" + distance + "m";
		}
		else
		{
			recordsDistanceLabel.text = "Distance record:\n" + distanceRecord + "\nThis time: " + distance + "m";
		}
	}
}
