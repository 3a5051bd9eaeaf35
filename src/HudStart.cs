/*
 * When enabled, offers one randomly chosen rewarded-video prize if the Unity Ads zone
 * "rewardedVideoZone" has a video ready. Each prize button plays the video. Only a finished view
 * grants the reward through GameCore.Instancia and hides the button; a skipped or failed view
 * shows an apology and leaves the button up.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class HudStart : MonoBehaviour {

	public GameUI gameUI;

	public GameObject winAngelWing;
	public GameObject winHealthPotion;
	public GameObject win100coins;

	public PopUp popUpMsg;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){

		if (Advertisement.isReady ("rewardedVideoZone")) {
			// The integer range 0 to 2 picks one of the three offers with equal chance.
			int rand = UnityEngine.Random.Range (0, 3);

			switch (rand) {
			case 0:
				winAngelWing.SetActive (true);
				break;
			case 1:
				winHealthPotion.SetActive (true);
				break;
			case 2:
				win100coins.SetActive (true);
				break;
			default:
				break;
            }
		}

	}

	// Angel Wing
	public void WinAngelWingClicked () {
		// pause = true pauses the game while the video plays.
		Advertisement.Show ("rewardedVideoZone", new ShowOptions{
			pause = true,
			resultCallback = result => {
				if (result == ShowResult.Finished) {
					popUpMsg.ShowMensg ("You win an\nAngel Wing!!");
					GameCore.Instancia.SaveAngelWing(1);
					winAngelWing.SetActive(false);

				} else {
					popUpMsg.ShowMensg ("We got a problem, sorry!!\n:(");
				}
				Debug.Log (result.ToString ());
			}
		});
	}

	// Health Potion
	public void WinHpPotionClicked () {
		Advertisement.Show ("rewardedVideoZone", new ShowOptions{
			pause = true,
			resultCallback = result => {
				if (result == ShowResult.Finished) {
					popUpMsg.ShowMensg ("You win two\nHealth Potions!!");
					// Two potions are granted, and the in-game potion counter on gameUI is updated
					// at once.
					GameCore.Instancia.SaveHpPotion(2);
					gameUI.hpPotion.text = GameCore.Instancia.hpPotion + string.Empty;
					winHealthPotion.SetActive(false);

				} else {
					popUpMsg.ShowMensg ("We got a problem, sorry!!\n:(");
				}
				Debug.Log (result.ToString ());
			}
		});
	}

	// 100 coins
	public void Win100CoinsClicked () {
		Advertisement.Show ("rewardedVideoZone", new ShowOptions{
			pause = true,
			resultCallback = result => {
				if (result == ShowResult.Finished) {
					popUpMsg.ShowMensg ("You win 100\nGold Coins!!");
					GameCore.Instancia.AddMoedas (100, true);
					win100coins.SetActive (false);

				} else {
					popUpMsg.ShowMensg ("We got a problem, sorry!!\n:(");
				}
				Debug.Log (result.ToString ());
			}
		});
	}
}
