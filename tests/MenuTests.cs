/*
 * Drives the main menu with the session's press, wait and show commands and reads what show
 * prints. It covers the treasure chest and its 12-hour timer, the forge's browsing, crafting,
 * melting and equipping, panel navigation, the audio toggle, the Play button's ad and scene
 * change, and the keys Boot saves. Panels and Forge cut that printout down to the panel names, or
 * to the forge's item and button lines. Before the file is read, PlayerPrefs.path is set to itself
 * so values are reread from disk.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TreasureChestGives50CoinsAndShutsFor12Hours()
	{
		Boot();
		// Seeding right before the chest is opened fixes its prize at 50 coins.
		Do("press HUDMainMenu.PressedTreasure", "seed 1", "press HUDMainMenu.PressedTreasureChest Chest", "wait 1.2");
		string shown = Shown("show");
		Assert.Contains("PopUpText: \\nYou won\\n50 coins today!", shown);
		Assert.Contains("TreasureTime: 11:59:", shown);
		Assert.Equal(50, Core.coins);
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
		// Once the popup is dismissed, Treasure no longer opens PanelTreasures while the 12 hours
		// run.
		Assert.DoesNotContain("PanelTreasures", Shown("press PopUp.Desactive", "press HUDMainMenu.PressedTreasure", "show"));
	}

	[Fact]
	public void ForgeShowsTheLastItemEquippedAndFreesItWhenAnotherAmuletIsEquipped()
	{
		Save("ingots", 6);
		Boot();
		// With 6 ingots, one NextItem reaches the sword amulet, crafted for 3. Two PreviousItem
		// presses then pass the Gold Ingot to the axe amulet, which is crafted for the other 3 and
		// equipped.
		Do("press HUDMainMenu.PressedForge", "press PanelForge.NextItem", "press PanelForge.PressedForge");
		Do("press PanelForge.PreviousItem", "press PanelForge.PreviousItem", "press PanelForge.PressedForge", "press PanelForge.PressedEquip");
		// The reopened forge starts again at the Gold Ingot, so one PreviousItem lands on the
		// equipped axe amulet, which shows Equipped instead of its Equip button.
		string axe = Shown("press HUDMainMenu.PressedBackFromForge", "press HUDMainMenu.PressedForge", "press PanelForge.PreviousItem", "show");
		Assert.Contains("ItemName: Lucky Amulet Of Axe", axe);
		Assert.Contains("Equipped: Equipped", axe);
		Assert.DoesNotContain("ButtonEquip", axe);
		// Equipping the sword amulet takes over the amulet slot, so the axe amulet offers Equip
		// again.
		Do("press PanelForge.NextItem", "press PanelForge.NextItem", "press PanelForge.PressedEquip");
		Assert.Equal("LuckyAmuletOfSword", PlayerPrefs.GetString("amuletEquipped"));
		axe = Shown("press PanelForge.PreviousItem", "press PanelForge.PreviousItem", "show");
		Assert.Contains("ButtonEquip: Equip", axe);
		Assert.DoesNotContain("Equipped: Equipped", axe);
	}

	[Fact]
	public void BootWritesEveryKeyWithItsDefaultAndOpensTheMenuAfterTheLoadingBar()
	{
		Boot();
		// The loader logs its progress from 25 to 90 before the main menu comes up.
		Assert.Matches("log: progress: 25\n(.*\n)*log: progress: 90", output.ToString());
		Assert.Contains("scene: mainMenu\nPanelMain: Dungeon runner\nTreasureTime: Free Treasure", Shown("show"));
		PlayerPrefs.path = PlayerPrefs.path;
		// Each key must exist and hold 0, except initialLevel and audioOn, which hold 1; the -1
		// default makes a key without an int value fail even where 0 is expected.
		foreach (string key in ("LuckyAmuletOfAxe LuckyAmuletOfBardiche LuckyAmuletOfCutless LuckyAmuletOfSword LuckyAmuletOfStaff LuckyAmuletOfBow SpiritRing FortitudeRing MasterRing showAds distanceRecord bossRecord ingots coins hpPotion manaPotion angelWing "
			+ "hasTemplar hasMage hasCross hasReaper hasPirate hasPirateCaptain hasHeadsman hasBlackguard hasViking hasVikingKing maxLevelReaper maxLevelChar initialLevel audioOn").Split(' '))
			Assert.True(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key, -1) == (key == "initialLevel" || key == "audioOn" ? 1 : 0), key);
		Assert.Equal(0f, PlayerPrefs.GetFloat("maxDistance", -1f));
		Assert.Equal("", PlayerPrefs.GetString("amuletEquipped", null) + PlayerPrefs.GetString("ringEquipped", null));
		Assert.Equal(new System.DateTime(2000, 1, 1).ToString(), PlayerPrefs.GetString("dailyTeasureFixed"));
	}

	[Fact]
	public void SavedProgressIsReadBackByTheNextStart()
	{
		Save("ingots", 7);
		Boot();
		// Earns 50 coins from the chest and mutes the audio. The forge then crafts the sword
		// amulet for 3 of the 7 ingots, leaving 4, and equips it.
		Do("press HUDMainMenu.PressedTreasure", "seed 1", "press HUDMainMenu.PressedTreasureChest Chest", "wait 1.2", "press AudioControl.toggleAudioMute");
		Do("press HUDMainMenu.PressedForge", "press PanelForge.NextItem", "press PanelForge.PressedForge", "press PanelForge.PressedEquip");
		Core.SaveHpPotion(2);
		Core.SaveManaPotion(3);
		Core.SaveAngelWing(1);
		Core.SetDistanceRecord(20);
		Core.SetBossRecord(2);
		// The sorcerer pack's paid purchase shows up below as the staff amulet and the magician
		// flag, both True.
		OnePF.OpenIAB.testPaidPurchase("sorcererpack");
		PlayerPrefs.path = PlayerPrefs.path;
		Boot();
		var c = Core;
		// Order: coins, ingots, HP and mana potions, angel wings, the sword, staff and bow
		// amulets, magician, the equipped amulet, distance record, boss record, audioOn.
		Assert.Equal("50 4 2 3 1 True True False True LuckyAmuletOfSword 20 2 False",
			string.Join(" ", c.coins, c.ingots, c.hpPotion, c.manaPotion, c.angelWing, c.LuckyAmuletOfSword, c.LuckyAmuletOfStaff, c.LuckyAmuletOfBow, c.magician, c.amuletEquipped, c.GetDistanceRecord(), c.GetBossRecord(), c.audioOn));
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
		Assert.Contains("TreasureTime: 11:59:", Shown("show"));
		Assert.Contains("Equipped: Equipped", Shown("press HUDMainMenu.PressedForge", "press PanelForge.NextItem", "show"));
	}

	/// <summary>The names of the open panels.</summary>
	string Panels()
	{
		// Keeps the printed lines that start with Panel and joins the text before each colon with
		// spaces.
		return string.Join(" ", System.Array.FindAll(Shown("show").Split('\n'), l => l.StartsWith("Panel")).Select(l => l.Split(':')[0]));
	}

	[Fact]
	public void MenuPanelsOpenAndTheirBackButtonsReturn()
	{
		Boot();
		foreach (string panel in new[] { "Classes", "Shop", "Forge", "Achievs" })
		{
			Do("press HUDMainMenu.Pressed" + panel);
			Assert.Equal("Panel" + panel, Panels());
			Do("press HUDMainMenu.PressedBackFrom" + panel);
			Assert.Equal("PanelMain", Panels());
		}
		// The classes panel also leads straight to the shop.
		Do("press HUDMainMenu.PressedClasses", "press HUDMainMenu.PressedShopFromClasses");
		Assert.Equal("PanelShop", Panels());
	}

	[Fact]
	public void AudioToggleMutesSavesAndTheNextSceneAppliesIt()
	{
		Boot();
		// Muting saves audioOn as 0 at once, and the dungeon scene starts muted too; unmuting
		// there saves 1.
		Do("press AudioControl.toggleAudioMute");
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
		Assert.Equal(0, PlayerPrefs.GetInt("audioOn"));
		Do("press HUDMainMenu.PressedPlay", "wait 4");
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
		Do("press AudioControl.toggleAudioMute");
		Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().mute);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(1, PlayerPrefs.GetInt("audioOn"));
	}

	[Fact]
	public void PlayShowsTheCachedInterstitialThenTheHeroRunsAndTheDungeonOpensThreeSecondsLater()
	{
		Boot();
		// The 1 s wait before Play is the only step PlayGoesStraightOnWhileNoInterstitialIsCached
		// leaves out, and that test sees no ad.
		Do("wait 1");
		// At 2.9 s no progress log has appeared and the hero runs at (-3, 0, 14.5); by 3.9 s the
		// dungeon's start screen is up.
		string menu = Shown("press HUDMainMenu.PressedPlay", "wait 2.9", "show Hero");
		Assert.Contains("ad: interstitial shown at Default", menu);
		Assert.DoesNotContain("progress", menu);
		Assert.Contains("Hero: position (-3.00, 0.00, 14.50)", menu);
		Assert.True(GameObject.Find("Hero").GetComponent<Animation>().IsPlaying("corrida"));
		string stage = Shown("wait 1", "show");
		Assert.Contains("log: progress: 25", stage);
		Assert.Contains("scene: dungeon\nHudStart: Tap to run", stage);
	}

	[Fact]
	public void PlayGoesStraightOnWhileNoInterstitialIsCached()
	{
		Boot();
		string shown = Shown("press HUDMainMenu.PressedPlay", "wait 4", "show");
		Assert.DoesNotContain("ad: ", shown);
		Assert.Contains("scene: dungeon", shown);
	}

	[Fact]
	public void FacebookPrintsThePageAddress()
	{
		Boot();
		Assert.Contains("open url: https://www.facebook.com/examplegamepage", Shown("press HUDMainMenu.PressedFacebook"));
	}

	[Fact]
	public void TreasureIsShutTwelveHoursAfterTheSavedDate()
	{
		Boot();
		// Each date is followed by a new Boot so the menu reads it again. 11 hours ago leaves 1
		// hour, shown as 0:59: because some time has passed. 13 hours ago is past the 12 hours, so
		// the chest is free.
		Core.SetDailyTeasureDate(System.DateTime.Now.AddHours(-11));
		Boot();
		Assert.Contains("TreasureTime: 0:59:", Shown("press HUDMainMenu.PressedTreasure", "show"));
		Assert.Null(GameObject.Find("PanelTreasures"));
		Core.SetDailyTeasureDate(System.DateTime.Now.AddHours(-13));
		Boot();
		Assert.Contains("TreasureTime: Free Treasure", Shown("press HUDMainMenu.PressedTreasure", "show"));
		Assert.NotNull(GameObject.Find("PanelTreasures"));
	}

	/// <summary>The forge's item name and which of its buttons show.</summary>
	string Forge(params string[] presses)
	{
		// Prefixes each press with PanelForge., appends a show, and keeps only the ItemName,
		// Button, Equipped and IngotCost lines, joined by " | ". The items form a ring: 0 is the
		// Gold Ingot, 1 the sword amulet, 4 the spirit ring, 5 the fortitude ring, 6 the master
		// ring and 9, the last, the axe amulet.
		string[] lines = Shown(System.Array.ConvertAll(presses, p => "press PanelForge." + p).Append("show").ToArray()).Split('\n');
		return string.Join(" | ", lines.Where(l => l.StartsWith("ItemName") || l.StartsWith("Button") || l.StartsWith("Equipped") || l.StartsWith("IngotCost")));
	}

	[Fact]
	public void ForgeBrowsesWithWrapAroundBothWays()
	{
		Boot();
		Do("press HUDMainMenu.PressedForge");
		const string ingot = @"^ItemName: Gold Ingot \| IngotCost: \d* \| ButtonMelt: Melt$"; // the cost label keeps the last item's price
		Assert.Matches(ingot, Forge());
		// From the Gold Ingot, PreviousItem wraps to the axe amulet; one NextItem returns to the
		// ingot and another reaches the sword amulet.
		Assert.Equal("ItemName: Lucky Amulet Of Axe | IngotCost: 3 | ButtonPay: Pay", Forge("PreviousItem"));
		Assert.Matches(ingot, Forge("NextItem"));
		Assert.Equal("ItemName: Lucky Amulet Of Sword | IngotCost: 3 | ButtonPay: Pay", Forge("NextItem"));
		Assert.Contains("ItemText: More swords come your way.", Shown("show"));
	}

	[Fact]
	public void ForgeMelts1000CoinsIntoAnIngot()
	{
		Save("coins", 1500);
		Boot();
		// 1000 of the 1500 coins melt into one ingot, leaving 500, so a second melt fails with Not
		// enough Coins.
		string shown = Shown("press HUDMainMenu.PressedForge", "press PanelForge.PressedForge", "show");
		Assert.Contains("ForgeCoins: 500\nForgeIngots: 1", shown);
		Assert.Contains("You melted 1000", shown);
		Assert.Contains("PopUpText: \\nNot enough\\nCoins!", Shown("press PanelForge.PressedForge", "show"));
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal("500 1", PlayerPrefs.GetInt("coins") + " " + PlayerPrefs.GetInt("ingots"));
	}

	[Fact]
	public void ForgeCraftsARingForItsIngotPrice()
	{
		Save("ingots", 5);
		Boot();
		Do("press HUDMainMenu.PressedForge");
		// Four PreviousItem presses reach the master ring, whose 6 ingots are more than the 5 on
		// hand.
		Assert.Equal("ItemName: Master Ring | IngotCost: 6 | ButtonPay: Pay", Forge("PreviousItem", "PreviousItem", "PreviousItem", "PreviousItem", "PressedForge"));
		Assert.Contains("PopUpText: Not enough\\nMaterials!", Shown("show"));
		// One more press back is the fortitude ring at 4; crafting it leaves 1 ingot, and the
		// master ring's flag stays 0 in the file.
		Assert.Equal("ItemName: Fortitude Ring | IngotCost: 4 | ButtonEquip: Equip", Forge("PreviousItem", "PressedForge"));
		Assert.Contains("ForgeIngots: 1", Shown("show"));
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal("1 1 0", PlayerPrefs.GetInt("FortitudeRing") + " " + PlayerPrefs.GetInt("ingots") + " " + PlayerPrefs.GetInt("MasterRing"));
	}

	[Fact]
	public void ForgeEquipsAnAmuletAndARingAndShowsThemEquippedWhenOpenedAgain()
	{
		Save("ingots", 7);
		Boot();
		Do("press HUDMainMenu.PressedForge");
		// The sword amulet costs 3 of the 7 ingots, and three more NextItem presses reach the
		// spirit ring for the other 4. Both still show Equipped after the forge is left and
		// reopened.
		Assert.Equal("ItemName: Lucky Amulet Of Sword | IngotCost: 3 | Equipped: Equipped", Forge("NextItem", "PressedForge", "PressedEquip"));
		Assert.Equal("ItemName: Spirit Ring | IngotCost: 4 | Equipped: Equipped", Forge("NextItem", "NextItem", "NextItem", "PressedForge", "PressedEquip"));
		Do("press HUDMainMenu.PressedBackFromForge", "press HUDMainMenu.PressedForge");
		Assert.Equal("ItemName: Lucky Amulet Of Sword | IngotCost: 3 | Equipped: Equipped", Forge("NextItem"));
		Assert.Equal("ItemName: Spirit Ring | IngotCost: 4 | Equipped: Equipped", Forge("NextItem", "NextItem", "NextItem"));
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal("LuckyAmuletOfSword SpiritRing", PlayerPrefs.GetString("amuletEquipped") + " " + PlayerPrefs.GetString("ringEquipped"));
	}
}
