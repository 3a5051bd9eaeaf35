/*
 * Drives the dungeon scene through the shared session to check the two bosses, the reaper and the
 * witch: when they come and leave, the music they bring, how each weapon tag hurts them, and what
 * a kill pays and saves. DungeonTest adds helpers on top of GameTest. StartRun begins a run from
 * the main menu. Play and Until advance time in 1/60 s steps and jump the pit on the way. MeetBoss
 * chains Boot, StartRun and Until so that it stops as a boss arrives. Every BossTests case saves
 * initialLevel before it boots.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Runs in the dungeon: saved progress, a started run, play that jumps the pit.</summary>
public abstract class DungeonTest : GameTest
{
	protected static Player Hero { get { return Object.FindObjectsOfType<Player>()[0]; } }
	protected static Gameplay Game { get { return Gameplay.Instancia; } }
	/// <summary>
	/// Reads the clip name of the AudioSource on the object named Music, so it throws rather than
	/// failing an assert when that object or its clip is absent.
	/// </summary>
	protected static string Music { get { return GameObject.Find("Music").GetComponent<AudioSource>().clip.name; } }

	protected void StartRun(int seed = 2)
	{
		// Seeds Random again right before Play so the run follows the seed whatever the menu drew;
		// MenuTests find the dungeon open about 3 s after Play, which the 4 s wait covers before
		// StartGame is pressed.
		Do("seed " + seed, "press HUDMainMenu.PressedPlay", "wait 4", "press Player.StartGame");
	}

	/// <summary>Plays on for the given seconds, jumping once when the pit is just ahead.</summary>
	protected void Play(float seconds)
	{
		// Runs 60 steps a second, rounded: Play(0.1f) gives 6 steps and Play(4.2f) gives 252. Each
		// step either waits one 1/60 s frame or sends the jump key.
		for (int i = (int)System.Math.Round(seconds * 60); i > 0; i--)
		{
			GameObject pit = GameObject.Find("Pit");
			float x = pit == null ? 0 : pit.transform.position.x;
			// The jump fires only while the pit's x lies in [-1.65, -1.55), a window 0.1 wide;
			// with no Pit found, x falls back to 0, outside it.
			if (x < -1.55f && x >= -1.65f) Do("key Jump");
			else session.Wait(1 / 60f);
		}
	}

	/// <summary>Plays until the condition holds (at most 200 s) and returns the time.</summary>
	protected float Until(System.Func<bool> condition)
	{
		// At most 2000 rounds of 0.1 s, that is 200 s of play; the condition is checked before
		// each round, so one already true costs no time.
		for (int i = 0; i < 2000 && !condition(); i++) Play(0.1f);
		// A condition still false after the limit fails here, so the caller does not go on.
		Assert.True(condition());
		return Time.time;
	}

	/// <summary>Plays a run (initialLevel saved) until the boss that the seed brings comes: 2 the reaper, 1 the witch.</summary>
	protected MonoBehaviour MeetBoss(int seed)
	{
		// Boot seeds with the same number that StartRun sends again, so the seed decides which
		// boss comes.
		Boot(seed: seed);
		StartRun(seed);
		Until(() => Game.bossAtivo);
		Assert.Equal(seed == 2 ? Gameplay.BossType.reaper : Gameplay.BossType.witch, Game.bossSelected);
		// The reaper is Game.boss and the witch is Game.bruxa; the cast to MonoBehaviour lets
		// callers send messages to either.
		return seed == 2 ? (MonoBehaviour)Game.boss : Game.bruxa;
	}

	/// <summary>A weapon's collider with that tag, kept out of the physics: tests hand it to a boss.</summary>
	protected static BoxCollider2D Weapon(string tag)
	{
		// Tests reuse one such collider and change its tag between hits.
		var weapon = new GameObject("Weapon") { tag = tag };
		weapon.SetActive(false);
		return weapon.AddComponent<BoxCollider2D>();
	}

	/// <summary>The hero dies; the end screen shows.</summary>
	protected string Die()
	{
		// Zeroes the hero's HP directly; the 4 s wait lets the game end the run before the screen
		// is printed.
		Hero.hp = 0;
		return Shown("wait 4", "show");
	}
}

public class BossTests : DungeonTest
{
	[Fact]
	public void TheReaperComesAfterAMinuteWithItsMusicAttacksAndDiesByAWeaponForCoinsAndAKill()
	{
		Save("initialLevel", 100);
		Boot();
		StartRun();
		// 56 s in, the theme still plays and no Boss is active; 4.2 s later, about 60 s into the
		// run, the reaper has come with its own music and the HUD shows Boss Level 1.
		Play(56);
		Assert.Equal("musicaTema", Music);
		Assert.Contains("no active object Boss", Shown("show Boss"));
		Play(4.2f);
		Assert.Equal(Gameplay.BossType.reaper, Game.bossSelected);
		Assert.Equal("musicaReaper", Music);
		Assert.Contains("BossLevel: Boss Level 1", Shown("show"));
		// Spawns the sword pickup where the hero stands, so he takes it without moving.
		Object.Instantiate(Recursos.Instancia.itemEspada, Hero.transform.position, Quaternion.identity);
		Play(0.1f); // a Warrior now
		Until(() => Game.boss.estado == Boss.Estado.atacando && Game.boss.transform.position.x <= 0); // its strike
		// Coins are read just before the blow, so the difference isolates the kill's reward of 5
		// to 9.
		int coins = Core.coins;
		Do("press Player.Atack");
		Play(1.5f);
		Assert.Equal(1, Game.bossKilled);
		Assert.InRange(Core.coins - coins, 5, 9);
		// After the kill the boss is inactive, the HUD coin label matches the total and the
		// BossLevel label is gone; 2 s later the theme music is back.
		string shown = Shown("show Boss", "show");
		Assert.Contains("no active object Boss", shown);
		Assert.Contains("Coins: " + Core.coins, shown);
		Assert.DoesNotContain("BossLevel", shown);
		Play(2);
		Assert.Equal("musicaTema", Music);
	}

	[Fact]
	public void EveryWeaponHurtsBothBossesByItsBasePlusTheHeroLevelMinusOne()
	{
		// Each row is a weapon tag, its base damage, and whether it reaches the boss as a particle
		// collision instead of a trigger. A damage of 0 means no harm. 999 marks the guillotine's
		// killing roll, whose expected fill is clamped to 0.
		var table = new (string tag, int damage, bool particle)[] {
			("AtkEspada", 6, false), ("AtkEspada2", 8, false), ("SkillEspada", 15, false), ("AtkArco", 1, false),
			("AtkCajado", 2, false), ("buracoNegro", 2, false), ("AtkCajado2", 4, false), ("SkillCajado", 10, false),
			("AtkPistola", 4, false), ("SkillCanhao", 20, false), ("SkillThunder", 20, false), ("Inimigo", 0, false),
			("SkillCajado", 15, true), ("AtkEspada2", 8, true), ("SkillThunder", 0, true),
			("SkillGuilhotinaG", 10, false), ("SkillGuilhotinaG", 999, false) };
		Save("initialLevel", 15);
		foreach (int seed in new[] { 2, 1 })
		{
			MonoBehaviour boss = MeetBoss(seed);
			bool reaper = seed == 2;
			Image bar = Object.FindObjectsOfType<GameUI>()[0].bossHP;
			// Full HP at each boss's first appearance: 40 for the reaper, 50 for the witch.
			float hpMax = reaper ? 40 : 50;
			var collider = Weapon("Untagged");
			foreach (var (tag, damage, particle) in table)
			{
				// Reset is sent before every row, because each row expects the bar to start from
				// full.
				boss.SendMessage("Reset");
				collider.tag = tag;
				Do("seed " + (damage == 999 ? 14 : 1)); // the guillotine's roll: 4 kills at once, 25 does not
				// Particle rows go through the boss's col2D and carry the weapon's GameObject, not
				// its collider.
				if (particle) (reaper ? Game.boss.col2D : Game.bruxa.col2D).SendMessage("OnParticleCollision", collider.gameObject);
				else boss.SendMessage("OnTriggerEnter2D", collider);
				// Worked example: with Hero.nivel at 3, AtkEspada deals 6 + 3 - 1 = 8, and the
				// reaper's bar should read (40 - 8) / 40 = 0.8.
				int dealt = damage == 0 ? 0 : damage + Hero.nivel - 1;
				Assert.Equal(System.Math.Max(0, hpMax - dealt) / hpMax, bar.fillAmount, 3);
			}
		}
	}

	[Fact]
	public void ABossKilledDuringAnAttackDiesOnceAndItsAttackGoesNoFurther()
	{
		Save("initialLevel", 15);
		foreach (int seed in new[] { 2, 1 })
		{
			MonoBehaviour boss = MeetBoss(seed);
			bool reaper = seed == 2;
			// The reaper case waits for an attack made right of x = 0; the first test waits for
			// one made at x <= 0.
			if (reaper) Until(() => Game.boss.estado == Boss.Estado.atacando && Game.boss.transform.position.x > 0); // its spell
			else
			{
				Until(() => Game.bruxa.estado == Bruxa.Estado.esperando);
				Do("seed 79190"); // her first attack: the wand
				Until(() => Game.bruxa.estado == Bruxa.Estado.atacando && Game.bruxa.varinha.activeSelf);
				Play(0.5f);
			}
			// The same SkillCanhao collider hits twice in a row, and the kill must still count
			// only once.
			var collider = Weapon("SkillCanhao");
			boss.SendMessage("OnTriggerEnter2D", collider);
			boss.SendMessage("OnTriggerEnter2D", collider);
			// For 2 s, checked every 0.1 s, no MagiaBoss or RaioBruxa object may exist.
			for (int i = 0; i < 20; i++)
			{
				Play(0.1f);
				Assert.Empty(Object.FindObjectsOfType<MagiaBoss>());
				Assert.Empty(Object.FindObjectsOfType<RaioBruxa>());
			}
			Assert.Equal(1, Game.bossKilled);
			Assert.False(boss.gameObject.activeSelf);
			boss.gameObject.SetActive(true); // as Gameplay brings the next one
			boss.SendMessage("Reset");
			collider.tag = "AtkArco";
			boss.SendMessage("OnTriggerEnter2D", collider);
			// After one kill the boss comes back 1.4 times tougher: 40 × 1.4 = 56 and 50 × 1.4 =
			// 70. AtkArco's base of 1 makes its hit exactly Hero.nivel.
			float hp = reaper ? 56 : 70;
			Assert.Equal((hp - Hero.nivel) / hp, Object.FindObjectsOfType<GameUI>()[0].bossHP.fillAmount, 3);
		}
	}

	[Fact]
	public void EachKillMakesTheNextReaper1_4TimesTougherAndItsCoinsAreSavedWhenTheHeroDies()
	{
		Save("initialLevel", 45);
		Boot();
		StartRun();
		var collider = Weapon("AtkArco");
		Image bar = Object.FindObjectsOfType<GameUI>()[0].bossHP;
		int coins = 0;
		// Expected full HP of the first three reapers, each 1.4 times the last: 40, then 56, then
		// 56 × 1.4 = 78.4, which the test expects as 79.
		foreach (float hp in new[] { 40f, 56, 79 })
		{
			// Waits until the next reaper is active and in its waiting state before hitting it.
			Until(() => Game.boss.gameObject.activeSelf && Game.boss.estado == Boss.Estado.esperando);
			Assert.Contains("BossLevel: Boss Level " + (Game.bossKilled + 1), Shown("show"));
			// The first arrow's effect is read from the bar, and Max clamps the expected fill to 0
			// when one hit exceeds the HP. The second hit and 1.5 s of play end in a kill worth 5
			// to 9 coins.
			Game.boss.SendMessage("OnTriggerEnter2D", collider);
			Assert.Equal(System.Math.Max(0, hp - Hero.nivel) / hp, bar.fillAmount, 3);
			Game.boss.SendMessage("OnTriggerEnter2D", collider);
			Play(1.5f);
			Assert.InRange(Core.coins - coins, 5, 9);
			coins = Core.coins;
		}
		Assert.Equal(3, Game.bossKilled);
		// Coins earned in the run stay unsaved until the death screen reports the record; only
		// then are coins and bossRecord written. The printout holds that newline as a backslash
		// and an n.
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		Assert.Contains("New Boss killed record:\\n3", Die());
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
		Assert.Equal(3, PlayerPrefs.GetInt("bossRecord"));
	}

	[Fact]
	public void ABossLeavesAfterItsStayTimeForTheThemeMusicAndTheNextComes30SecondsLater()
	{
		Save("initialLevel", 100);
		Boot();
		// Seed 5 makes the reaper come first.
		StartRun(5);
		float came = Until(() => Game.bossAtivo);
		Assert.Equal(Gameplay.BossType.reaper, Game.bossSelected);
		float left = Until(() => !Game.bossAtivo);
		// The reaper stays 60 to 63 s.
		Assert.InRange(left - came, 60, 63);
		Play(2.5f);
		Assert.Equal("musicaTema", Music);
		string shown = Shown("show Boss", "show");
		Assert.Contains("no active object Boss", shown);
		Assert.DoesNotContain("BossLevel", shown);
		Game.bruxa.nivel = 16; // as after 15 witch kills
		came = Until(() => Game.bossAtivo);
		// The next boss comes 30 s after the last one left (29.9 to 30.2 s). The witch then stays
		// 120 to 127 s, and the theme returns 2.5 s after she goes.
		Assert.InRange(came - left, 29.9f, 30.2f);
		Assert.Equal(Gameplay.BossType.witch, Game.bossSelected);
		Assert.Equal("musicaBruxa", Music);
		Assert.InRange(Until(() => !Game.bossAtivo) - came, 120, 127);
		Play(2.5f);
		Assert.Equal("musicaTema", Music);
		Assert.Contains("no active object Bruxa", Shown("show Bruxa"));
	}
}
