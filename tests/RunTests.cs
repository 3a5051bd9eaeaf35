/*
 * Drives the dungeon through scripted commands (press, wait, key, show) and checks the shown HUD
 * text, Time.timeScale and saved PlayerPrefs. Each test seeds saved values with Save before Boot,
 * then starts a run, plays for set seconds and kills or hurts the hero. Run lengths end in .5 s so
 * the distance truncates to whole metres, as 20.5 s showing 20m. RunAndDie starts from the main
 * menu, while CraftEquipAndPlay expects a run in progress that it can leave through BackToMenu.
 */
using UnityEngine;
using Xunit;

public class RunTests : DungeonTest
{
	/// <summary>Plays from the main menu for the given seconds, then the hero dies and the end screen shows.</summary>
	string RunAndDie(float seconds)
	{
		// Four seconds let the dungeon load before StartGame; the run then covers about 1 m per
		// second, so 20.5 gives 20m.
		Do("press HUDMainMenu.PressedPlay", "wait 4", "press Player.StartGame", "wait " + seconds);
		// Takes the first Player in the scene rather than Hero and zeroes its hp; the end screen
		// is up within four seconds of death, so the last wait covers it.
		Object.FindObjectsOfType<Player>()[0].hp = 0;
		return Shown("wait 4", "show");
	}

	[Fact]
	public void AShorterRunLaterInTheSameLaunchKeepsTheDistanceRecord()
	{
		Save("initialLevel", 30);
		Boot();
		Assert.Contains("DistanceRecord: New distance record:\\n20m", RunAndDie(20.5f));
		Do("press Gameplay.BackToMenu", "wait 1");
		// The 10 m run shows the kept record of 20 against this time, not a new record, and the
		// saved value stays 20.
		Assert.Contains("DistanceRecord: Distance record:\\n20\\nThis time: 10m", RunAndDie(10.5f));
		Assert.Equal(20, PlayerPrefs.GetInt("distanceRecord"));
		// The boss record is set and read straight through Core, with no run.
		Core.SetBossRecord(2);
		Assert.Equal(2, Core.GetBossRecord());
	}

	[Fact]
	public void PotionsRefillHpAndManaAndEachUsesOneUp()
	{
		Save("hpPotion", 2);
		Save("manaPotion", 2);
		Boot();
		StartRun();
		Do("key Q"); // a Peasant's skill 1 spends 5 mana on nothing
		// Each hit takes 0.20 of the hp bar, so three leave 0.40.
		for (int i = 0; i < 3; i++) Hero.Hit(Vector3.zero);
		string shown = Shown("show");
		Assert.Contains("HpBar: 0.40", shown);
		Assert.Contains("ManaBar: 0.00", shown);
		// Each potion fills its bar to 1.00 and takes one from both the HUD count and the saved
		// value, 2 to 1.
		shown = Shown("press Player.UseHpPotion", "press Player.UseManaPotion", "show");
		Assert.Contains("HpBar: 1.00", shown);
		Assert.Contains("ManaBar: 1.00", shown);
		Assert.Contains("HpPotions: 1", shown);
		Assert.Contains("ManaPotions: 1", shown);
		Assert.Equal(1, PlayerPrefs.GetInt("hpPotion"));
		Assert.Equal(1, PlayerPrefs.GetInt("manaPotion"));
	}

	/// <summary>Back to the menu, crafts and equips the forge's item at that place, plays again.</summary>
	void CraftEquipAndPlay(int item)
	{
		Do("press Gameplay.BackToMenu", "wait 1", "press HUDMainMenu.PressedForge");
		// The forge opens at its first item, so a ForgedItens value is the number of NextItem
		// presses.
		for (int i = 0; i < item; i++) Do("press PanelForge.NextItem");
		Do("press PanelForge.PressedForge", "press PanelForge.PressedEquip", "press HUDMainMenu.PressedBackFromForge");
		StartRun();
	}

	[Fact]
	public void ManaComesBackEveryThreeSecondsOrTwoWithTheSpiritRingAndTheFortitudeRingAddsFiveHp()
	{
		// Ingots are seeded before Boot for the two crafts below.
		Save("ingots", 8);
		Boot();
		StartRun();
		// Skill 1 empties the mana; the first point comes 2 s later, the next 3 s (2 s) after it.
		Assert.Contains("ManaBar: 0.20", Shown("key Q", "wait 4.5", "show"));
		CraftEquipAndPlay((int)ForgedItens.SpiritRing);
		// With the Spirit Ring points come at 2 s and 4 s, so 4.5 s gives two points, 0.40.
		Assert.Contains("ManaBar: 0.40", Shown("key Q", "wait 4.5", "show"));
		CraftEquipAndPlay((int)ForgedItens.FortitudeRing);
		Hero.Hit(Vector3.zero);
		// One hit leaves 0.90 here, against the 0.80 a hit leaves without the ring in the potion
		// test.
		Assert.Contains("HpBar: 0.90", Shown("show"));
	}

	[Fact]
	public void DeathSlowsTimeAndItsEndScreenSavesTheNewRecordWhenHpRunsOutOrTheHeroFalls()
	{
		Save("initialLevel", 50);
		Boot();
		StartRun();
		Play(20.5f);
		Hero.hp = 0;
		Do("wait 0.5");
		// Half a second after death time runs at 0.3.
		Assert.Equal(0.3f, Time.timeScale);
		// Three seconds after death the end screen is not up yet; one second later it is.
		Assert.DoesNotContain("HudEnd", Shown("wait 2.5", "show"));
		string shown = Shown("wait 1", "show");
		Assert.Contains("ad: interstitial shown", shown);
		Assert.Contains("BossRecord: Boss killed record:\\n0\\nThis time: 0", shown);
		Assert.Contains("DistanceRecord: New distance record:\\n20m", shown);
		// Once the end screen shows, time is back at 1 and the 20 m record is saved.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(20, PlayerPrefs.GetInt("distanceRecord"));
		Do("press Gameplay.TryAgain", "wait 0.5", "press Player.StartGame");
		for (int i = 0; i < 1200 && Hero.transform.position.y > -0.7f; i++) Do("wait 0.1"); // no jump: into the pit
		// Distance is read once the hero is below the pit line, before the end-screen wait.
		int distance = (int)Game.distancia;
		shown = Shown("wait 4", "show");
		// Beating the 20 m record needs at least 21 m; 120 matches the loop's 120 s cap.
		Assert.InRange(distance, 21, 120);
		// Hp above zero shows that the fall, not damage, ended the run.
		Assert.True(Hero.hp > 0 && Hero.transform.position.y < -0.7f);
		Assert.DoesNotContain("ad:", shown); // every other end screen, across TryAgain too
		Assert.Contains("DistanceRecord: New distance record:\\n" + distance + "m", shown);
		Assert.Equal(distance, PlayerPrefs.GetInt("distanceRecord"));
	}

	[Fact]
	public void AnAngelWingRevivesTheHeroAsAPeasantWithHalfHpAndMana()
	{
		Save("angelWing", 1);
		Boot();
		StartRun();
		// Spawning the sword item on the hero picks it up within 0.2 s and shows the warrior face.
		Object.Instantiate(Recursos.Instancia.itemEspada, Hero.transform.position, Quaternion.identity);
		Assert.Contains("Face: 1.00 warriorface", Shown("wait 0.2", "show"));
		Assert.Contains("AngelWings: 1", Die());
		string shown = Shown("press Gameplay.UseAngelWing", "show");
		Assert.DoesNotContain("HudEnd", shown);
		Assert.Contains("Face: 1.00 peasantface", shown);
		// Revival gives the hp and mana bars 0.40 each and takes the saved wing count to 0.
		Assert.Contains("HpBar: 0.40", shown);
		Assert.Contains("ManaBar: 0.40", shown);
		Assert.Equal(0, PlayerPrefs.GetInt("angelWing"));
		float distance = Game.distancia;
		Play(1);
		// The revived run moves on at about 1 m per second.
		Assert.InRange(Game.distancia - distance, 0.9f, 1.1f);
	}

	[Fact]
	public void TryAgainReloadsTheRunAndBackToMenuReturnsToTheMainMenu()
	{
		Boot();
		StartRun();
		Play(5);
		// The old Gameplay is kept to prove TryAgain builds a new one with distance 0.
		Gameplay first = Game;
		Die();
		string shown = Shown("press Gameplay.TryAgain", "wait 0.5", "show");
		Assert.NotSame(first, Game);
		Assert.Equal(0f, Game.distancia);
		Assert.Contains("scene: dungeon", shown);
		Assert.Contains("HudStart: Tap to run", shown);
		Assert.DoesNotContain("HudEnd", shown);
		Do("press Player.StartGame");
		Play(2);
		Assert.InRange(Game.distancia, 1.9f, 2.1f);
		Die();
		Do("press Gameplay.BackToMenu");
		Assert.Equal(1f, Time.timeScale); // never paused: the run's own scale
		Assert.Contains("scene: mainMenu", Shown("wait 0.5", "show"));
	}

	[Fact]
	public void PauseStopsTheWorldAndTheBossTimerAndPressingItAgainResumes()
	{
		Save("initialLevel", 100);
		Boot();
		StartRun();
		Play(50);
		float x = Game.plataforma1.position.x;
		string meters = Game.gameUI.labelMeters.text;
		string shown = Shown("press Gameplay.Pause", "wait 20", "show");
		Assert.Contains("HudPause: Paused", shown);
		Assert.DoesNotContain("Meters", shown);
		Assert.Equal(0f, Time.timeScale);
		// Twenty paused seconds leave the platform where it was.
		Assert.Equal(x, Game.plataforma1.position.x);
		shown = Shown("press Gameplay.Pause", "show");
		Assert.DoesNotContain("HudPause", shown);
		Assert.Contains("Meters: " + meters, shown);
		Assert.Equal(1f, Time.timeScale);
		Play(9.5f);
		Assert.False(Game.bossAtivo);
		// 50 s before the pause plus 9.5 after gives 59.5 m with no boss; one more second brings
		// it, so paused time never counts toward the boss.
		Assert.InRange(Game.distancia, 59.4f, 59.6f);
		Play(1);
		Assert.True(Game.bossAtivo);
	}

	[Fact]
	public void TheEndScreenKeepsATiedRecordAndShowsTheAdEveryOtherTimeUnlessAdsAreOff()
	{
		Save("angelWing", 2);
		Boot();
		StartRun();
		Play(20.5f);
		// The ad shows on the first end screen, not the second, and again on the third; the tied
		// 20 m keeps the old record wording.
		Assert.Contains("ad: interstitial", Die());
		Do("press Gameplay.UseAngelWing");
		string shown = Die();
		Assert.DoesNotContain("ad:", shown);
		Assert.Contains("DistanceRecord: Distance record:\\n20\\nThis time: 20m", shown);
		Do("press Gameplay.UseAngelWing");
		Assert.Contains("ad: interstitial", Die());
		Do("press Gameplay.BackToMenu", "wait 1");
		// A paid pack purchase turns the ad off for later end screens.
		OnePF.OpenIAB.testPaidPurchase("warriorpack");
		StartRun();
		Assert.DoesNotContain("ad:", Die());
	}

	[Fact]
	public void DeathSendsTheBossAwayAndAWingRestartsItsMinuteButDoesNothingWithoutWings()
	{
		Save("initialLevel", 100);
		Save("angelWing", 1);
		Boot();
		StartRun();
		// Waits until the boss is active and in its waiting state before dying.
		Until(() => Game.boss.gameObject.activeSelf && Game.boss.estado == Boss.Estado.esperando);
		Die();
		Assert.False(Game.bossAtivo);
		Do("press Gameplay.UseAngelWing");
		float revived = Time.time;
		Assert.Contains("no active object Boss", Shown("wait 1", "show Boss"));
		// Until returns the time its condition held; the boss comes back 60 s after the revival.
		Assert.InRange(Until(() => Game.bossAtivo) - revived, 59.9f, 60.2f);
		Die();
		// With no wings left the button does nothing: game over stays, the run stops and the saved
		// count is 0.
		string shown = Shown("press Gameplay.UseAngelWing", "wait 1", "show");
		Assert.Contains("HudEnd: Game over", shown);
		Assert.Contains("AngelWings: 0", shown);
		Assert.False(Game.moving);
		Assert.Equal(0, PlayerPrefs.GetInt("angelWing"));
	}
}
