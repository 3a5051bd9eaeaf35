/*
 * Runs in-app purchases through OpenIAB's test hooks: pressing a pack button without payment logs
 * purchaseFailedEvent and unlocks nothing, while testPaidPurchase unlocks the pack's classes and
 * lucky amulet, saves them to PlayerPrefs and sets showAds to 1, after which no ad is shown. The
 * second test boots again to prove the unlocks are read back from saved values.
 */
using System.Linq;
using OnePF;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// Every SKU these tests price or buy.
	/// </summary>
	static readonly string[] skus = { "coins2000", "warriorpack", "sorcererpack", "archerpack", "piratepack", "headsmanpack", "vikingpack" };

	[Fact]
	public void PacksStayLockedUntilPaidThenUnlockTurnAdsOffAndThank()
	{
		// Each SKU is priced as "$ " plus its name only while Boot runs; the finally clears the
		// prices even if Boot throws.
		OpenIAB.testPrices = skus.ToDictionary(s => s, s => "$ " + s);
		try { Boot(); } finally { OpenIAB.testPrices = null; }
		Assert.Contains("PriceVikingPack: $ vikingpack", Shown("press HUDMainMenu.PressedClasses", "show"));
		Assert.Contains("log: purchaseFailedEvent: payment not made for vikingpack", Shown("press HUDMainMenu.TryBuyVikingPack"));
		// Before paying, nothing from the viking pack is set and showAds is 0.
		Assert.False(Core.viking || Core.vikingKing || Core.LuckyAmuletOfAxe || Core.showAds != 0);
		OpenIAB.testPaidPurchase("vikingpack");
		Assert.True(Core.viking && Core.vikingKing && Core.LuckyAmuletOfAxe && Core.showAds == 1);
		Assert.Contains("PopUpText: Thanks for support\\nthe game creators!\\n\\nViking class unlocked", Shown("show"));
		Do("press HUDMainMenu.PressedShopFromClasses");
		OpenIAB.testPaidPurchase("coins2000");
		string shop = Shown("show");
		// coins2000 adds 2000 to the empty balance.
		Assert.Contains("ShopCoins: 2000", shop);
		Assert.Contains("PriceCoins2000: $ coins2000", shop);
		Assert.Contains("store: restore asked", Shown("press HUDMainMenu.PressedRestoreTrans"));
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal("2000 1", PlayerPrefs.GetInt("coins") + " " + PlayerPrefs.GetInt("showAds"));
		string play = Shown("press HUDMainMenu.PressedBackFromShop", "wait 1", "press HUDMainMenu.PressedPlay", "wait 4", "show");
		Assert.DoesNotContain("ad: ", play);
		Assert.Contains("scene: dungeon", play);
	}

	[Fact]
	public void EachClassPackUnlocksItsClassesAndAmuletOnlyWhenPaid()
	{
		Boot();
		// Each row holds the SKU, the suffix of its TryBuy button, then the PlayerPrefs keys the
		// purchase must set.
		foreach (string row in new[] { "warriorpack TemplarPack hasTemplar LuckyAmuletOfSword", "sorcererpack MagePack hasMage LuckyAmuletOfStaff",
			"archerpack CrossbPack hasCross LuckyAmuletOfBow", "piratepack PiratePack hasPirate hasPirateCaptain LuckyAmuletOfCutless",
			"headsmanpack HeadsmanPack hasHeadsman hasBlackguard LuckyAmuletOfBardiche", "vikingpack VikingPack hasViking hasVikingKing LuckyAmuletOfAxe" })
		{
			string[] w = row.Split(' ');
			Assert.Contains("purchaseFailedEvent", Shown("press HUDMainMenu.TryBuy" + w[1]));
			// The unpaid press leaves every key at 0; the paid purchase below sets each to 1.
			Assert.All(w.Skip(2), key => Assert.Equal(0, PlayerPrefs.GetInt(key)));
			OpenIAB.testPaidPurchase(w[0]);
			Assert.All(w.Skip(2), key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
		}
		PlayerPrefs.path = PlayerPrefs.path;
		// A fresh Boot reads the unlocks back from PlayerPrefs.
		Boot();
		var c = Core;
		Assert.True(c.templar && c.magician && c.crossbow && c.pirate && c.pirateCaptain && c.headsman && c.blackguard && c.viking && c.vikingKing);
		Assert.True(c.LuckyAmuletOfSword && c.LuckyAmuletOfStaff && c.LuckyAmuletOfBow && c.LuckyAmuletOfCutless && c.LuckyAmuletOfBardiche && c.LuckyAmuletOfAxe);
		// The packs unlock no reaper and no ring.
		Assert.False(c.reaper || c.SpiritRing || c.FortitudeRing || c.MasterRing);
	}
}
