/*
 * Plays runs in the dungeon to check the hero: jumping, attacking with every class, and pickups
 * that change, upgrade or level his class. It also covers the two skills with their mana and
 * waits, the forged rings, enemies and bats, the black hole, and how blocks are filled. Run saves
 * a level, boots with a seed, replays menu commands or paid purchases, then starts a run. Pick
 * drops the game's own prefabs onto the hero through Put, and Forge builds the menu presses that
 * equip a forge item.
 */
using System.Linq;
using OnePF;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The run in the dungeon (jobs 16-23) and the rules under it.</summary>
public class PlayerTests : DungeonTest
{
	static Recursos R { get { return Recursos.Instancia; } }
	static readonly string[] AllPacks = { "buy warriorpack", "buy sorcererpack", "buy archerpack", "buy piratepack", "buy headsmanpack", "buy vikingpack" };

	/// <summary>A returning player's level, main menu commands ("buy SKU" is the store's paid purchase), then a run.
	/// Seed 15 brings no pickup to the hero in the first 34 s, so classes stay as the test makes them.</summary>
	void Run(int level = 1, int seed = 15, params string[] menu)
	{
		// Save writes every value held in memory, so ingots set with PlayerPrefs.SetInt before Run
		// reach the file as well.
		Save("initialLevel", level);
		Boot(seed: seed);
		// A "buy" entry calls the store's paid-purchase hook directly; every other entry is sent
		// as a session command.
		foreach (string m in menu)
			if (m.StartsWith("buy ")) OpenIAB.testPaidPurchase(m.Substring(4));
			else Do(m);
		Do("press HUDMainMenu.PressedPlay", "wait 4", "press Player.StartGame");
	}

	/// <summary>Main menu commands that equip the forge's item at that index, crafting it first unless owned.</summary>
	static string[] Forge(int index, bool craft = true)
	{
		// Presses NextItem index times from the Gold Ingot: 4 is the spirit ring, 5 the fortitude
		// ring, 6 the master ring and 9 the axe amulet. With craft false, only Equip is pressed.
		return new[] { "press HUDMainMenu.PressedForge" }.Concat(Enumerable.Repeat("press PanelForge.NextItem", index))
			.Concat(craft ? new[] { "press PanelForge.PressedForge" } : new string[0])
			.Concat(new[] { "press PanelForge.PressedEquip", "press HUDMainMenu.PressedBackFromForge" }).ToArray();
	}

	/// <summary>A new run in the same launch (a fresh hero).</summary>
	void Again()
	{
		Do("press Gameplay.TryAgain", "wait 0.1", "press Player.StartGame");
	}

	/// <summary>The game's own prefab placed dx from the hero; a bat is wired as Gameplay wires its bats.</summary>
	static GameObject Put(GameObject prefab, float dx = 0, float y = 0)
	{
		// Only a Morcego needs its player and gameplay set by hand; every other prefab is left as
		// instantiated.
		var go = (GameObject)Object.Instantiate(prefab, new Vector3(Hero.transform.position.x + dx, y, 0), Quaternion.identity);
		var bat = go.GetComponent<Morcego>();
		if (bat != null)
		{
			bat.player = Hero;
			bat.gameplay = Gameplay.Instancia;
		}
		return go;
	}

	/// <summary>Weapon pickups (by tag) dropped on the hero one after another; returns the last.</summary>
	GameObject Pick(params string[] tags)
	{
		GameObject item = null;
		foreach (string tag in tags)
		{
			// Searches the public fields of Recursos for the first GameObject with that tag, and
			// First throws if none has it. After the 0.1 s wait, a pickup the hero took is gone
			// and the returned reference compares equal to null.
			item = Put(typeof(Recursos).GetFields().Select(f => f.GetValue(R)).OfType<GameObject>().First(g => g.tag == tag));
			Do("wait 0.1");
		}
		return item;
	}

	static bool Shows(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void StartScreenOffersOneVideoWhosePrizeComesOnlyWhenWatched()
	{
		Boot();
		string shown = Shown("press HUDMainMenu.PressedPlay", "wait 4", "show");
		Assert.Contains("WinAngelWing: Watch a video: win an Angel Wing", shown);
		Assert.DoesNotContain("Win100Coins", shown);
		Assert.DoesNotContain("WinHealthPotion", shown);
		// The answer is static, so finally restores Finished for later tests even if the press
		// throws. The skipped video shows the error popup and gives no wing.
		Advertisement.answer = ShowResult.Skipped;
		try { shown = Shown("press HudStart.WinAngelWingClicked", "show"); }
		finally { Advertisement.answer = ShowResult.Finished; }
		Assert.Contains("PopUpText: We got a problem, sorry!!\\n:(", shown);
		Assert.Contains("WinAngelWing:", shown);
		Assert.Equal(0, Core.angelWing);
		// A video watched to the end grants the wing at once: it is saved and the offer
		// disappears.
		shown = Shown("press PopUp.Desactive", "press HudStart.WinAngelWingClicked", "wait 0.1", "show");
		Assert.Contains("PopUpText: You win an\\nAngel Wing!!", shown);
		Assert.DoesNotContain("WinAngelWing:", shown);
		Assert.Equal(1, PlayerPrefs.GetInt("angelWing"));
	}

	[Fact]
	public void StartGameScrollsAndRecyclesTheWorldFillsBlocksAndSendsBats()
	{
		// Seed 1 and level 30. By 12 s bats are out; at 14 s the hero has covered 14.0 m and bg1
		// sits at x = -14.
		Run(30, 1);
		Gameplay g = Gameplay.Instancia;
		GameObject firstPillar = g.pilar1.gameObject, firstBlock = g.plataforma1.gameObject;
		Do("wait 12");
		Assert.NotEmpty(Object.FindObjectsOfType<Morcego>());
		Do("wait 2");
		Assert.Contains("Meters: 14.0 m", Shown("show"));
		Assert.Equal(-14, g.bg1.position.x, 2);
		// The first pillar has been destroyed and the first block deactivated. The third block
		// lies 65 units after the second and holds three objects, each a Grade, an Item or an
		// Esqueleto clone.
		Assert.True(firstPillar == null);
		Assert.InRange(g.pilar4.position.x - g.pilar3.position.x, 10, 14);
		Assert.False(firstBlock.activeSelf);
		Assert.Equal(g.plataforma2.position.x + 65, g.plataforma3.position.x, 2);
		var content = g.plataforma3.GetComponent<Bloco>().content;
		Assert.Equal(3, content.Count);
		Assert.All(content, c => Assert.Matches("^(Grade|Item.*|Esqueleto)\\(Clone\\)$", c.name));
	}

	[Fact]
	public void JumpsFromTheGroundAndOnceMoreInTheAir()
	{
		Run();
		Rigidbody2D body = Hero._rigidbody2D;
		// A jump from the ground lifts the hero above y = 1 within 0.3 s, and a second one in the
		// air gives an upward speed above 9. A third, 0.45 s later, is ignored, so he keeps
		// falling.
		Do("key Jump", "wait 0.3");
		float y = Hero.transform.position.y;
		Assert.True(y > 1, "y " + y);
		Do("key Jump", "wait 0.05");
		Assert.True(body.velocity.y > 9, "v " + body.velocity.y);
		Do("wait 0.4", "key Jump", "wait 0.05");
		Assert.True(body.velocity.y < 0, "v " + body.velocity.y);
	}

	[Fact]
	public void AtackWorksForEveryClassAndTheCaptainShootsWhileHeHasAmmo()
	{
		Run(30, 15, AllPacks);
		// Each row gives the pickup, the face it should bring and the object the attack shows. The
		// two viking rows also name the hand that shows again once the thrown axe is gone. Pickups
		// build on the row before: a first Espada gives the warrior face, a second the templar
		// face.
		var rows = new (string pickup, string face, string effect, string axeHand)[] {
			(null, "peasantface", "ForkHit", null), ("Espada", "warriorface", "SwordHit", null),
			("Espada", "templarface", "Sword2Hit", null), ("Cajado", "sorcererface", "Magia(Clone)", null),
			("Cajado", "magicianface", "Magia2(Clone)", null), ("Arco", "archeryface", "Flecha(Clone)", null),
			("Arco", "crossbowmanface", "Flecha2(Clone)", null), ("Bardiche", "carrascoFace", "BardicheHit", null),
			("Bardiche", "blackguardFace", "BardicheHit", null), ("Machado", "vikingFace", "Machado(Clone)", "Machado1"),
			("Machado", "vikingKingFace", "MachadoRei(Clone)", "Machado2D"), ("Cutelo", "pirateface", "SwordHit", null),
			("Cutelo", "pirateCaptainface", "SwordHit", null) };
		foreach (var (item, face, effect, hand) in rows)
		{
			Do("wait 0.5");
			if (item != null) Pick(item);
			// The trailing newline makes the match cover the whole sprite name.
			Assert.Contains("Face: 1.00 " + face + "\n", Shown("show"));
			Assert.False(Shows(effect), face);
			Do("press Player.Atack", "wait 0.3");
			Assert.True(Shows(effect), face);
			if (hand == null) continue;
			Assert.False(Shows(hand), face);
			// 2.3 s later the axe shows in his hand again and the thrown clone is gone.
			Do("wait 2.3");
			Assert.True(Shows(hand) && !Shows(effect), face);
		}
		// Without ammo the captain's shot does nothing; his W skill sets the ammo label to 7, and
		// one shot leaves 6.
		Do("wait 0.5", "press Player.TiroPirata", "wait 0.1");
		Assert.False(Shows("TiroPistola(Clone)"));
		Do("key W", "wait 1.5", "press Player.TiroPirata", "wait 0.1");
		Assert.True(Shows("TiroPistola(Clone)"));
		Assert.Contains("Ammo: 6", Shown("show"));
	}

	[Fact]
	public void PickupsChangeUpgradeOrLevelTheClassAndTheHudFollows()
	{
		// With the warrior pack, the first sword makes a warrior with one skill button, and a
		// second sword makes a templar with a second button.
		Run(1, 15, "buy warriorpack");
		string shown = Shown("show");
		Assert.Contains("Face: 1.00 peasantface", shown);
		Assert.DoesNotContain("Skill1Button", shown);
		Pick("Espada");
		shown = Shown("show");
		Assert.Contains("Face: 1.00 warriorface", shown);
		Assert.Contains("AttackButton: 1.00 espada1", shown);
		Assert.Contains("Skill1Button: 1.00 skillwarrior", shown);
		Assert.DoesNotContain("Skill2", shown);
		Pick("Espada");
		shown = Shown("show");
		Assert.Contains("Face: 1.00 templarface", shown);
		Assert.Contains("AttackButton: 1.00 espada2", shown);
		Assert.Contains("Skill2Button: 1.00 escudo", shown);
		// Pickups now raise the level: Level 2 after Espada and Cajado, then Level 3 with the
		// sorcerer face and 7 HP after one more Cajado.
		Pick("Espada", "Cajado");
		Assert.Contains("Level: 2", Shown("show"));
		Pick("Cajado");
		shown = Shown("show");
		Assert.Contains("Face: 1.00 sorcererface", shown);
		Assert.Contains("Level: 3", shown);
		Assert.Equal(7, Hero.hp);
		Assert.Contains("ManaBar: 0.29", Shown("key Q", "wait 1.5", "show"));
		// The fork turns him back into a peasant at Level 4 with 8 HP, and the mana bar goes from
		// 0.29 to 0.38.
		Pick("Garfo");
		shown = Shown("show");
		Assert.Contains("Face: 1.00 peasantface", shown);
		Assert.Contains("Level: 4", shown);
		Assert.Contains("ManaBar: 0.38", shown);
		Assert.Equal(8, Hero.hp);
	}

	[Fact]
	public void SkillOneCostsFiveManaAndDoesNothingWithoutIt()
	{
		Run();
		Pick("Espada");
		// While the skill plays, time runs at 0.2 and the scene takes the warrior color; 0.8 s
		// later the sword wave is out and time is back at 1.
		Assert.Contains("ManaBar: 0.00", Shown("key Q", "wait 0.5", "show"));
		Assert.Equal(0.2f, Time.timeScale);
		Assert.Equal(R.WarriorCol, Gameplay.Instancia.matGeral.color);
		Do("wait 0.8");
		Assert.True(Shows("OndaEspada(Clone)"));
		Assert.Equal(1, Time.timeScale);
		// With the mana spent, neither the button nor Q does anything: time stays at 1, the scene
		// keeps its default color and the bar stays empty.
		Do("wait 0.5", "press Player.Habilidade1", "key Q");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(R.sceneDefaulCol, Gameplay.Instancia.matGeral.color);
		Assert.Contains("ManaBar: 0.00", Shown("show"));
	}

	[Fact]
	public void SkillTwoWaitsThirtySecondsOrTwentyWithTheMasterRing()
	{
		PlayerPrefs.SetInt("ingots", 6);
		foreach (int delay in new[] { 30, 20 })
		{
			// From the first cast at t, Immunity shows at t + 1.5. A cast at t + delay - 1.5 is
			// refused, so Immunity is gone by t + delay, and a cast at t + delay + 1.5 works. For
			// 30, the cast is refused at 28.5 s and accepted at 31.5 s.
			Run(30, 15, delay == 30 ? new[] { "buy warriorpack" } : Forge(6));
			Pick("Espada", "Espada");
			Do("key W", "wait 1.5");
			Assert.True(Shows("Immunity"));
			Do("wait " + (delay - 3), "key W", "wait 1.5");
			Assert.False(Shows("Immunity"));
			Do("wait 1.5", "key W", "wait 1.5");
			Assert.True(Shows("Immunity"));
		}
	}

	[Fact]
	public void EnemiesHurtTheHeroAndDieToHisWeaponsForCoins()
	{
		Run(30, 15, "buy sorcererpack");
		// Each enemy placed 0.5 to the hero's left costs him 1 HP within 0.1 s.
		foreach (GameObject enemy in new[] { R.inimigoEsqueleto, R.inimigoEsqueletoCarrasco, R.inimigoEsqueletoMago, R.inimigoMorcego, R.grade })
		{
			int hp = Hero.hp;
			Put(enemy, -0.5f);
			Do("wait 0.1");
			Assert.Equal(hp - 1, Hero.hp);
		}
		Do("wait 1");
		Assert.Equal(28, Hero.hp);
		GameObject skeleton = Put(R.inimigoEsqueleto, 2);
		Do("press Player.Atack", "wait 0.1");
		Assert.InRange(Core.coins, 1, 3);
		Assert.Contains("Coins: " + Core.coins, Shown("show"));
		Do("wait 1");
		int hpBefore = Hero.hp;
		GameObject mage = Put(R.inimigoEsqueletoMago, 2); // killed before its cast: no spell comes
		Do("press Player.Atack", "wait 2");
		Assert.True(mage == null);
		Assert.Equal(hpBefore, Hero.hp);
		// Two staves give the upgraded class, whose W skill pulls in an EsqueletoCarrasco placed 9
		// ahead within 1 s, for 1 to 4 coins.
		Pick("Cajado", "Cajado");
		Do("key W", "wait 1.5");
		int coins = Core.coins;
		skeleton = Put(R.inimigoEsqueletoCarrasco, 9);
		Do("wait 1");
		Assert.True(skeleton == null);
		Assert.InRange(Core.coins - coins, 1, 4);
	}

	[Fact]
	public void ItemPoolGrowsWithUnlockedClassesAndTheEquippedAmulet()
	{
		Run();
		// With no packs and no amulet the item pool is 0, 1, 2, 6; the warrior and viking packs
		// plus the item at forge index 9 add a 0 and three 5s.
		Assert.Equal(new[] { 0, 1, 2, 6 }, Gameplay.Instancia.itensDisponiveis);
		Run(1, 15, new[] { "buy warriorpack", "buy vikingpack" }.Concat(Forge(9, false)).ToArray());
		Assert.Equal(new[] { 0, 1, 2, 0, 5, 5, 6, 5 }, Gameplay.Instancia.itensDisponiveis);
	}

	[Fact]
	public void BlocksFillTheirPointsByDistance()
	{
		Run();
		Bloco block = Gameplay.Instancia.plataforma1.GetComponent<Bloco>();
		foreach (var (distance, points, kinds) in new[] { (100f, 3, "Esqueleto Grade Item"),
			(300f, 3, "Esqueleto EsqueletoMago Grade Item"), (450f, 2, "Esqueleto EsqueletoCarrasco EsqueletoMago Item") })
		{
			// At each distance the block is cleaned and refilled 40 times, and only its first
			// points slots are collected: Item names are merged and (Clone) is dropped. At 450
			// only two slots count, and Grade no longer appears.
			Gameplay.Instancia.distancia = distance;
			// The sorted set puts the kinds in a fixed order, so the joined string can be compared
			// directly.
			var seen = new System.Collections.Generic.SortedSet<string>();
			for (int i = 0; i < 40; i++)
			{
				block.StartCoroutine(block.Clean());
				block.gameObject.SetActive(true);
				Assert.Equal(3, block.content.Count);
				foreach (GameObject c in block.content.Take(points))
					seen.Add(c.name.StartsWith("Item") ? "Item" : c.name.Replace("(Clone)", ""));
			}
			Assert.Equal(kinds, string.Join(" ", seen));
		}
	}

	static GameObject[] All(string name)
	{
		// Returns every object whose Transform has exactly that name; GameObject.Find would return
		// only one.
		return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray();
	}

	[Fact]
	public void SkillOneIsSharedByEachClassPairForFiveMana()
	{
		Run(60, 15, AllPacks);
		// Each pickup is taken twice, first for the base class and then for the upgrade, and both
		// times the skill must produce the listed count of new effect objects.
		foreach (var (item, effect, count) in new[] { ("Espada", "OndaEspada(Clone)", 1), ("Cajado", "Dragao(Clone)", 1),
			("Arco", "Flecha2(Clone)", 3), ("Cutelo", "BalaCanhao(Clone)", 1), ("Bardiche", "GuilhotinaPequena(Clone)", 1),
			("Machado", "Trovao(Clone)", 1) })
		{
			for (int upgraded = 0; upgraded < 2; upgraded++)
			{
				Pick(item);
				GameObject[] before = All(effect);
				float mana = Hero.gameUI.manaBar.fillAmount;
				Do("key Q");
				// Q takes 5/64 of the mana bar, about 0.078, each time.
				Assert.Equal(mana - 5f / 64, Hero.gameUI.manaBar.fillAmount, 3);
				Do("wait 1.3");
				// Only objects that did not exist before the cast are counted: Arco's skill leaves
				// three Flecha2 clones, the others one.
				Assert.True(count == All(effect).Except(before).Count(), item + upgraded);
				Do("wait 2");
			}
		}
	}

	[Fact]
	public void SkillTwoOfEachUpgradedClassAndTheBuffsThatBlockClassChangeOrHits()
	{
		Run(30, 15, AllPacks);
		// Each row gives the upgraded class's pickup, a check that its W skill is running, and
		// whether that buff makes the hero refuse a fork pickup. Only the sword's Immunity also
		// stops the Grade's hit.
		foreach (var (item, cast, blocks) in new (string, System.Func<bool>, bool)[] {
			("Espada", () => Shows("Immunity") && Hero.transform.localScale.x == 1.5f, true),
			("Cajado", () => Shows("BuracoNegro"), false), ("Arco", () => Hero.chuva.isPlaying, true),
			("Cutelo", () => Hero.gameUI.labelAmmo.text == "7", false), ("Bardiche", () => Shows("GuilhotinaGrande"), false),
			("Machado", () => Hero.iraViking && Hero.transform.localScale.x == 1.5f, true) })
		{
			// Again starts a fresh hero, so no class carries over from the row before.
			Again();
			Pick(item, item);
			Do("key W", "wait 1.5");
			Assert.True(cast(), item);
			int hp = Hero.hp;
			Put(R.grade);
			Do("wait 0.1");
			Assert.Equal(item == "Espada" ? hp : hp - 1, Hero.hp);
			// A non-null result means the fork was left lying, so the class change was blocked.
			Assert.Equal(blocks, Pick("Garfo") != null);
		}
		Again();
		// A dead hero also leaves the fork where it lies.
		Hero.hp = 0;
		Do("wait 0.5");
		Assert.True(Pick("Garfo") != null);
	}

	[Fact]
	public void SpiritRingBringsManaBackFasterAndFortitudeRingAddsFiveHp()
	{
		// 8 ingots pay for the spirit ring and then the fortitude ring at 4 each, because all
		// three runs share this test's PlayerPrefs.
		PlayerPrefs.SetInt("ingots", 8);
		foreach (var (forge, mana, hp) in new[] { (0, "0.40", "0.60"), (4, "0.60", "0.60"), (5, "0.40", "0.80") })
		{
			Run(1, 15, forge == 0 ? new string[0] : Forge(forge));
			Pick("Espada");
			string shown = Shown("key Q", "wait 7.5", "show");
			Assert.Contains("ManaBar: " + mana, shown);
			Assert.Contains("HpBar: " + hp, shown);
		}
	}

	[Fact]
	public void ArrowsKillSkeletonsWithTwoHitsAndBatsWithOneForTheirCoins()
	{
		Run(30, 15);
		Pick("Arco");
		// Each row gives the enemy, its distance ahead, the arrows it takes and its coin range.
		// The bat flies at y = 1 and dies to one arrow; the skeletons take two.
		foreach (var (enemy, dx, arrows, least, most) in new[] { (R.inimigoMorcego, 12, 1, 1, 2), (R.inimigoEsqueleto, 2, 2, 1, 3),
			(R.inimigoEsqueletoCarrasco, 2, 2, 1, 3), (R.inimigoEsqueletoMago, 2, 2, 2, 4) })
		{
			int coins = Core.coins;
			GameObject target = Put(enemy, dx, enemy == R.inimigoMorcego ? 1 : 0);
			for (int i = 0; i < arrows; i++)
			{
				// Before each arrow the target must still stand and no coins may have come in.
				Assert.True(target != null && Core.coins == coins, enemy.name);
				Do("press Player.Atack", "wait 0.6");
			}
			Do("wait 1");
			Assert.True(target == null, enemy.name);
			Assert.InRange(Core.coins - coins, least, most);
		}
	}

	[Fact]
	public void TheBlackHoleSucksEveryEnemyInForCoinsForTenSeconds()
	{
		Run(30, 15, "buy sorcererpack");
		Pick("Cajado", "Cajado");
		Do("key W", "wait 1.5");
		int coins = Core.coins;
		// Four enemies stand ahead of the hero, the bat up at y = 3. Within 0.4 s each has shrunk
		// below half size near (4, 3); 0.5 s later all are gone, for 4 to 14 coins.
		GameObject[] enemies = { Put(R.inimigoEsqueleto, 6), Put(R.inimigoEsqueletoCarrasco, 8), Put(R.inimigoEsqueletoMago, 10), Put(R.inimigoMorcego, 11, 3) };
		Do("wait 0.4");
		Assert.All(enemies, e => Assert.True(e.transform.localScale.x < 0.5f && (e.transform.position - new Vector3(4, 3, 0)).magnitude < 2, e.name));
		Do("wait 0.5");
		Assert.All(enemies, e => Assert.True(e == null));
		Assert.InRange(Core.coins - coins, 4, 14);
		// 9 s later the hole is gone, and a skeleton placed then keeps its full size.
		Do("wait 9");
		Assert.False(Shows("BuracoNegro"));
		GameObject late = Put(R.inimigoEsqueleto, 8);
		Do("wait 1");
		Assert.True(late != null && late.transform.localScale.x == 1);
	}
}
