using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TreasureChestGives50CoinsAndShutsFor12Hours()
	{
		Boot();
		Do("press HUDMainMenu.PressedTreasure", "seed 1", "press HUDMainMenu.PressedTreasureChest Chest", "wait 1.2");
		string shown = Shown("show");
		Assert.Contains("PopUpText: \\nYou won\\n50 coins today!", shown);
		Assert.Contains("TreasureTime: 11:59:", shown);
		Assert.Equal(50, Core.coins);
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
		Assert.DoesNotContain("PanelTreasures", Shown("press PopUp.Desactive", "press HUDMainMenu.PressedTreasure", "show"));
	}

	[Fact]
	public void ForgeShowsTheLastItemEquippedAndFreesItWhenAnotherAmuletIsEquipped()
	{
		PlayerPrefs.SetInt("ingots", 6);
		PlayerPrefs.Save();
		Boot();
		Do("press HUDMainMenu.PressedForge", "press PanelForge.NextItem", "press PanelForge.PressedForge");
		Do("press PanelForge.PreviousItem", "press PanelForge.PreviousItem", "press PanelForge.PressedForge", "press PanelForge.PressedEquip");
		string axe = Shown("press HUDMainMenu.PressedBackFromForge", "press HUDMainMenu.PressedForge", "press PanelForge.PreviousItem", "show");
		Assert.Contains("ItemName: Lucky Amulet Of Axe", axe);
		Assert.Contains("Equipped: Equipped", axe);
		Assert.DoesNotContain("ButtonEquip", axe);
		Do("press PanelForge.NextItem", "press PanelForge.NextItem", "press PanelForge.PressedEquip");
		Assert.Equal("LuckyAmuletOfSword", PlayerPrefs.GetString("amuletEquipped"));
		axe = Shown("press PanelForge.PreviousItem", "press PanelForge.PreviousItem", "show");
		Assert.Contains("ButtonEquip: Equip", axe);
		Assert.DoesNotContain("Equipped: Equipped", axe);
	}
}
