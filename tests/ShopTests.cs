/*
 * Buys from the main-menu shop and checks the shop HUD, pop-up text and saved PlayerPrefs. Potions
 * cost 50 coins and angel wings 300; each potion kind is capped at five, and a refused buy leaves
 * coins and stock unchanged. Each test seeds coins and stock with Save before Boot.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void HealthPotionCosts50SavedCoins()
	{
		Save("coins", 120);
		Boot();
		string shown = Shown("press HUDMainMenu.PressedShop", "press HUDShop.buyHpPotion", "show");
		// 120 less 50 leaves 70, both shown and saved.
		Assert.Contains("ShopCoins: 70", shown);
		Assert.Contains("ShopHpPotions: 1", shown);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(70, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("hpPotion"));
	}

	[Fact]
	public void ManaPotionCosts50AndAtMostFiveAreStored()
	{
		Save("coins", 120);
		Save("manaPotion", 4);
		Boot();
		string shown = Shown("press HUDMainMenu.PressedShop", "press HUDShop.buyManaPotion", "show");
		Assert.Contains("ShopCoins: 70\nShopHpPotions: 0\nShopManaPotions: 5", shown);
		Assert.Contains("you put the potion purchased", shown);
		// A second mana buy at the cap of five is refused, so coins stay 70.
		Assert.Contains("PopUpText: you may not store over\\n\\n5 mana potions", Shown("press HUDShop.buyManaPotion", "show"));
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(70, PlayerPrefs.GetInt("coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("manaPotion"));
	}

	[Fact]
	public void AngelWingCosts300SavedCoins()
	{
		Save("coins", 300);
		Boot();
		string shown = Shown("press HUDMainMenu.PressedShop", "press HUDShop.buyAngelWing", "show");
		// 300 buys exactly one wing, leaving 0.
		Assert.Contains("ShopCoins: 0", shown);
		Assert.Contains("ShopAngelWings: 1", shown);
		Assert.Contains("you put the angel wing purchased", shown);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("angelWing"));
	}

	[Fact]
	public void ShopRefusesASixthHealthPotionAndWhatTheCoinsDoNotCover()
	{
		Save("coins", 49);
		Save("hpPotion", 5);
		Boot();
		Do("press HUDMainMenu.PressedShop");
		Assert.Contains("PopUpText: you may not store over\\n\\n5 health potions", Shown("press HUDShop.buyHpPotion", "show"));
		// Dropping to four health potions lifts the cap, so only the 49 coins, short of every
		// price, refuse the buys.
		Core.SaveHpPotion(-1);
		foreach (string buy in new[] { "buyHpPotion", "buyManaPotion", "buyAngelWing" })
			Assert.Contains("PopUpText: You do not have enough coins.", Shown("press HUDShop." + buy, "show"));
		// Nothing changed: coins 49, health potions 4, mana potions and wings 0.
		Assert.Equal("49 4 0 0", string.Join(" ", Core.coins, Core.hpPotion, Core.manaPotion, Core.angelWing));
	}
}
