/*
 * Shop panel that sells potions and angel wings for in-game coins held in GameCore.Instancia.
 * OnEnable refreshes the four counters from the saved values each time the panel opens. Each buy
 * method checks its limits, records the item, deducts the coins and refreshes only the labels it
 * changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDShop : MonoBehaviour {

	public Text moneyLabel;
	public Text hpPotions;
	public Text manaPotions;
	public Text angelWing;

	public GameObject restore;

	public PopUp popUpMsg;

	void OnEnable(){

		moneyLabel.text = GameCore.Instancia.coins + string.Empty;
		hpPotions.text = GameCore.Instancia.hpPotion + string.Empty;
		manaPotions.text = GameCore.Instancia.manaPotion + string.Empty;
		angelWing.text = GameCore.Instancia.angelWing + string.Empty;

		restore.SetActive (false);

	}
	
	public void buyHpPotion () {
		// Health potions cap at 5; the cap is checked before the coins, so a full stack is refused
		// even with enough money.
		if (GameCore.Instancia.hpPotion >= 5) {
			popUpMsg.ShowMensg ("you may not store over\n\n5 health potions");
			return;
		}

		if (GameCore.Instancia.coins >= 50) {
			
			// The item is saved before the 50 coins are deducted, and the labels then read back
			// the updated totals.
			GameCore.Instancia.SaveHpPotion (1);
			GameCore.Instancia.AddMoedas (-50, true);

			moneyLabel.text = GameCore.Instancia.coins + string.Empty;
			hpPotions.text = GameCore.Instancia.hpPotion + string.Empty;

			popUpMsg.ShowMensg ("you put the potion purchased\n\nin your backpack");


		} else {

			popUpMsg.ShowMensg ("You do not have enough coins.\n\nKeep killing monsters\nto be rich!");

		}

	}

	public void buyManaPotion () {
		// Mana potions follow the same cap of 5 and price of 50 as health potions.
		if (GameCore.Instancia.manaPotion >= 5) {
			popUpMsg.ShowMensg ("you may not store over\n\n5 mana potions");
			return;
		}

		if (GameCore.Instancia.coins >= 50) {

			GameCore.Instancia.SaveManaPotion (1);
			GameCore.Instancia.AddMoedas (-50, true);

			moneyLabel.text = GameCore.Instancia.coins + string.Empty;
			manaPotions.text = GameCore.Instancia.manaPotion + string.Empty;

			popUpMsg.ShowMensg ("you put the potion purchased\n\nin your backpack");


		} else {

			popUpMsg.ShowMensg ("You do not have enough coins.\n\nKeep killing monsters \nto be rich!");

		}
	}

	/// <summary>
	/// Angel wings have no cap, only the 300-coin price.
	/// </summary>
	public void buyAngelWing () {

		if (GameCore.Instancia.coins >= 300) {

			GameCore.Instancia.SaveAngelWing (1);
			GameCore.Instancia.AddMoedas (-300, true);

			moneyLabel.text = GameCore.Instancia.coins + string.Empty;
			angelWing.text = GameCore.Instancia.angelWing + string.Empty;

			popUpMsg.ShowMensg ("you put the angel wing purchased\n\nin your backpack");


		} else {

			popUpMsg.ShowMensg ("You do not have enough coins.\n\nKeep killing monsters\nto be rich!");

		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
