using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void HealthPotionCosts50SavedCoins()
	{
		PlayerPrefs.SetInt("coins", 120);
		PlayerPrefs.Save();
		Boot();
		string shown = Shown("press HUDMainMenu.PressedShop", "press HUDShop.buyHpPotion", "show");
		Assert.Contains("ShopCoins: 70", shown);
		Assert.Contains("ShopHpPotions: 1", shown);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(70, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("hpPotion"));
	}
}
