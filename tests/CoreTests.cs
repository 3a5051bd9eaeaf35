/*
 * Checks GameCore's saved values directly: how Boot reads initialLevel and the on/off flags, the
 * skill values AtualizaValores computes, which adders save at once, and the forge's costs and
 * equip slots. Setting PlayerPrefs.path to itself drops the in-memory values, so each read after
 * it sees only the file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
	[Fact]
	public void LevelBelowOneIsRaisedInMemoryOnlyAndFlagsOtherThanOneReadAsOff()
	{
		Save("initialLevel", 0);
		Save("LuckyAmuletOfSword", 2);
		Save("audioOn", 2);
		Boot();
		// A saved 0 becomes 1 in GameCore while the file keeps 0, until initialLevelUp writes 1 +
		// 1 = 2.
		Assert.Equal(1, Core.initialLevel);
		// Flags saved as 2 read as off, so only 1 counts as on.
		Assert.False(Core.LuckyAmuletOfSword || Core.audioOn);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(0, PlayerPrefs.GetInt("initialLevel"));
		Core.initialLevelUp();
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(2, PlayerPrefs.GetInt("initialLevel"));
	}

	[Fact]
	public void SkillDamageAndTimeGrowWithTheSkillLevel()
	{
		Boot();
		var c = Core;
		foreach (var (level, expected) in new[] { (0, "14 14 6 10 10 6"), (2, "18 18 6 12 12 6"), (5, "39 39 21 30 30 6") })
		{
			c.skillWarr = c.skillScor = c.skillArch = c.skillTemplar = c.skillCrossb = c.skillMagician = level;
			c.AtualizaValores();
			Assert.Equal(expected, string.Join(" ", c.skillWarrDmg, c.skillScorDmg, c.skillArchDmg, c.skillTemplarTime, c.skillCrossbTime, c.skillMagicianDrgs));
		}
	}

	[Fact]
	public void CoinsIngotsPotionsAndWingsAreSavedAtOnceUnlessCoinsAreAddedWithoutSaving()
	{
		Save("coins", 100);
		Boot();
		// Passing false adds the 7 in memory only: GameCore holds 107 while the file keeps 100,
		// until AddMoedas(3) saves 110.
		Core.AddMoedas(7, false);
		Core.AddIngot(2);
		Core.SaveHpPotion(1);
		Core.SaveManaPotion(2);
		Core.SaveAngelWing(3);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(107, Core.coins);
		Assert.Equal("100 2 1 2 3", string.Join(" ", new[] { "coins", "ingots", "hpPotion", "manaPotion", "angelWing" }.Select(k => PlayerPrefs.GetInt(k))));
		Core.AddMoedas(3);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(110, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void ForgeTakesExactlyItsCostsAndEquipsBySlotName()
	{
		Save("coins", 1000);
		Save("ingots", 6);
		Boot();
		// Four PreviousItem presses wrap from the Gold Ingot to the Master Ring, crafted for all 6
		// ingots. Four NextItem presses come back to the ingot, which melts the 1000 coins into
		// one ingot.
		Do("press HUDMainMenu.PressedForge", "press PanelForge.PreviousItem", "press PanelForge.PreviousItem", "press PanelForge.PreviousItem", "press PanelForge.PreviousItem", "press PanelForge.PressedForge");
		Do("press PanelForge.NextItem", "press PanelForge.NextItem", "press PanelForge.NextItem", "press PanelForge.NextItem", "press PanelForge.PressedForge");
		Assert.Equal("True 0 1", string.Join(" ", Core.MasterRing, Core.coins, Core.ingots));
		// Equipping the Gold Ingot changes neither the amulet slot nor the ring slot.
		Core.EquipItem(ForgedItens.MasterRing);
		Core.EquipItem(ForgedItens.LuckyAmuletOfBow);
		Core.EquipItem(ForgedItens.GoldIngot);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal("LuckyAmuletOfBow MasterRing", PlayerPrefs.GetString("amuletEquipped") + " " + PlayerPrefs.GetString("ringEquipped"));
		Assert.Equal("LuckyAmuletOfBow MasterRing", Core.amuletEquipped + " " + Core.ringEquipped);
	}
}
