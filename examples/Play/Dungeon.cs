/*
 * Builds the dungeon scene in one pass. It first makes holder objects for resources and gameplay
 * and an inactive Prefabs holder whose children serve as templates. It then builds the canvas,
 * pop-up, game UI, player, scenery, music, Boss, Bruxa and audio control, storing each piece into
 * fields of the Gameplay, Recursos, Player and UI behaviours. The order matters because later
 * steps take earlier results: the pop-up goes into the UI, the UI and gameplay into the player,
 * the player's run sound into the audio control, and the pause panel becomes the audio toggle's
 * parent. Toggles and buttons are also recorded in the shared Scenes tables that Session's press
 * command reads.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Play.Make;

namespace Play
{
	static partial class Scenes
	{
		/// <summary>
		/// Layer index for every ground collider; MakePlayer turns it into the mask 1 &lt;&lt; 8 =
		/// 256 for whatIsGround, so both uses rely on this one constant.
		/// </summary>
		const int GroundLayer = 8;

		static void Dungeon()
		{
			Recursos recursos = Obj("Recursos").AddComponent<Recursos>();
			Gameplay gameplay = Obj("Gameplay").AddComponent<Gameplay>();
			// Inactive holder: templates created under it stay inactive in the hierarchy, while
			// copies made from them, as with the pillars below, are placed at the root.
			Transform prefabs = Obj("Prefabs", active: false).transform;
			FillRecursos(recursos, prefabs);

			var canvas = Obj("Canvas").transform;
			// The pop-up is built before the UI because MakeGameUI hands it to HudStart.
			PopUp popUp = MakePopUp(canvas);
			GameUI ui = MakeGameUI(canvas, popUp);
			// Built after the UI and gameplay objects exist, since the player stores references to
			// both.
			Player player = MakePlayer(prefabs, ui, gameplay);

			gameplay.player = player;
			gameplay.gameUI = ui;
			gameplay.bgSpeed = 1;
			gameplay.pilarSpeed = 4;
			gameplay.plataformaSpeed = 6;
			gameplay.matGeral = new Material("Geral");
			gameplay.itensDisponiveis = new List<int> { 0, 1, 2, 6 };
			gameplay.backgrounds = new GameObject[6];
			// Six backgrounds spaced 60 units apart (x 0, 60, ..., 300, at height 5) all share one
			// material; only the first three start active, and those three are also stored as bg1
			// to bg3.
			for (int i = 0; i < 6; i++)
			{
				var background = Obj("Background" + (i + 1), null, i * 60, 5, active: i < 3);
				background.AddComponent<Renderer>().material = gameplay.matGeral;
				gameplay.backgrounds[i] = background;
			}
			gameplay.bg1 = gameplay.backgrounds[0].transform;
			gameplay.bg2 = gameplay.backgrounds[1].transform;
			gameplay.bg3 = gameplay.backgrounds[2].transform;
			// Six pillar templates go under the inactive holder, but only the first four are
			// copied into the scene.
			gameplay.pilares = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				gameplay.pilares[i] = Obj("Pilar" + (i + 1), prefabs);
				gameplay.pilares[i].AddComponent<Renderer>().material = gameplay.matGeral;
			}
			var pillars = new Transform[4];
			// Each copy sits 12 units after the previous one: i = 0 gives x -15 and i = 3 gives x
			// 21, all at height 3. The clones get no parent, so they are active in the scene while
			// the templates stay hidden.
			for (int i = 0; i < 4; i++)
				pillars[i] = ((GameObject)Object.Instantiate(gameplay.pilares[i], new Vector3(-15 + 12 * i, 3, 0), Quaternion.identity)).transform;
			gameplay.pilar1 = pillars[0];
			gameplay.pilar2 = pillars[1];
			gameplay.pilar3 = pillars[2];
			gameplay.pilar4 = pillars[3];
			gameplay.plataformas = new GameObject[5];
			// Blocks are 65 units wide and placed 65 apart, so they tile without gaps at x 20, 85,
			// 150, 215 and 280; the first three start active and only the fifth (i == 4) gets a
			// pit.
			for (int i = 0; i < 5; i++) gameplay.plataformas[i] = MakeBlock("Block" + (i + 1), 20 + 65 * i, i < 3, i == 4);
			gameplay.plataforma1 = gameplay.plataformas[0].transform;
			gameplay.plataforma2 = gameplay.plataformas[1].transform;
			gameplay.plataforma3 = gameplay.plataformas[2].transform;

			// Only the theme clip is played here, looping; the other two clips are just stored on
			// gameplay. The fade component goes on the same object as the music source.
			gameplay.musicaTema = new AudioClip("musicaTema");
			gameplay.musicaReaper = new AudioClip("musicaReaper");
			gameplay.musicaBruxa = new AudioClip("musicaBruxa");
			var musicObject = Obj("Music");
			var music = musicObject.AddComponent<AudioSource>();
			music.clip = gameplay.musicaTema;
			music.loop = true;
			music.Play();
			gameplay.audioFade = musicObject.AddComponent<FadingAudioSource>();
			gameplay.audioFade.FadeSpeed = 0.5f;

			// Boss and Bruxa need the player and the UI, so they are built after both.
			gameplay.boss = MakeBoss(prefabs, player, ui);
			gameplay.bruxa = MakeBruxa(prefabs, player, ui);

			var audio = Obj("AudioControl").AddComponent<AudioControl>();
			// Parented to the pause panel, which MakeGameUI has already created.
			audio.audioToggle = Obj("AudioToggle", ui._hudPause.transform).AddComponent<Toggle>();
			// The run sound comes from MakePlayer, which is why the player must exist before this
			// point.
			audio.audios = new[] { music, player.audioCorrida };
			// Keyed by the Type.Method name that Session's press command looks up, so a press
			// flips this toggle before the method runs.
			toggles["AudioControl.toggleAudioMute"] = audio.audioToggle;

			var decoration = Obj("Torch", null, 2, 4).AddComponent<Animator>();
			decoration.behaviours.Add(new randStart());
		}

		/// <summary>
		/// Builds one 65-unit floor block with three marker children at local x -10, 5 and 20
		/// stored on its Bloco, then either one solid ground box or two boxes around a pit.
		/// Activation is set last, after every child exists, so a block built inactive is still
		/// complete.
		/// </summary>
		static GameObject MakeBlock(string name, float x, bool active, bool pit)
		{
			var go = Obj(name, null, x, 0);
			var bloco = go.AddComponent<Bloco>();
			bloco.ponto1 = Obj("Ponto1", go.transform, -10, 0).transform;
			bloco.ponto2 = Obj("Ponto2", go.transform, 5, 0).transform;
			bloco.ponto3 = Obj("Ponto3", go.transform, 20, 0).transform;
			// Ground centred at 0 with width 65 spans -32.5 to 32.5, the block's full width.
			if (!pit) Ground(go.transform, 0, 65);
			else
			{
				// A pit from x 8 to 12 of the block, with the "floor" trigger below it.
				Ground(go.transform, -12.25f, 40.5f);
				// The left box spans -32.5 to 8 and the right one 12 to 32.5, leaving a gap
				// exactly 4 units wide.
				Ground(go.transform, 22.25f, 20.5f);
				// The trigger spans x 8 to 12 and y -2.5 to -0.5, below the gap and under the
				// ground, whose top is at 0.
				Box(Obj("Pit", go.transform, 10, -1.5f, tag: "floor"), 4, 2);
			}
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// Each ground piece is a solid (non-trigger) box 1 unit high centred at y -0.5, so its top
		/// sits at the block's y 0; it carries the FloorCol tag and the ground layer that the
		/// player's whatIsGround mask selects.
		/// </summary>
		static void Ground(Transform block, float x, float width)
		{
			var ground = Obj("Ground", block, x, -0.5f, tag: "FloorCol");
			ground.layer = GroundLayer;
			Box(ground, width, 1, trigger: false);
		}

		/// <summary>
		/// Sets fixed class colours and one AudioSource. Reflection then gives every public
		/// AudioClip field a clip and every public ParticleSystem field a particle child, each
		/// named after its field. The item, Grade and enemy templates are then built under prefabs
		/// and stored in their own fields.
		/// </summary>
		static void FillRecursos(Recursos r, Transform prefabs)
		{
			r.sceneDefaulCol = new Color(0.6f, 0.6f, 0.6f);
			r.PeasantCol = new Color(0.8f, 0.6f, 0.4f);
			r.WarriorCol = new Color(0.9f, 0.2f, 0.2f);
			r.TemplarCol = new Color(1f, 0.8f, 0.2f);
			r.SorcererCol = new Color(0.3f, 0.3f, 1f);
			r.MagicianCol = new Color(0.6f, 0.2f, 0.9f);
			r.ArcherCol = new Color(0.2f, 0.8f, 0.2f);
			r.CrossbowmanCol = new Color(0.1f, 0.5f, 0.1f);
			r.PirateCol = new Color(0.2f, 0.6f, 0.8f);
			r.PirateCaptainCol = new Color(0f, 0.3f, 0.6f);
			r.HeadsmanCol = new Color(0.5f, 0.5f, 0.5f);
			r.BlackguardCol = new Color(0.2f, 0.2f, 0.2f);
			r.VikingCol = new Color(0.8f, 0.4f, 0.1f);
			r.VikingKingCol = new Color(1f, 0.5f, 0f);
			// Added before the reflection loop; it is an AudioSource, not an AudioClip, so the
			// loop leaves it alone.
			r.audioSource = r.gameObject.AddComponent<AudioSource>();
			// GetFields with no flags returns only public fields, so private clips or particles
			// are not filled here.
			foreach (FieldInfo f in typeof(Recursos).GetFields())
			{
				if (f.FieldType == typeof(AudioClip)) f.SetValue(r, new AudioClip(f.Name));
				else if (f.FieldType == typeof(ParticleSystem)) f.SetValue(r, Particles(f.Name, r.transform));
			}

			r.itemEspada = Item("ItemEspada", "Espada", prefabs);
			r.itemCajado = Item("ItemCajado", "Cajado", prefabs);
			r.itemArco = Item("ItemArco", "Arco", prefabs);
			r.itemGarfo = Item("ItemGarfo", "Garfo", prefabs);
			r.itemCutelo = Item("ItemCutelo", "Cutelo", prefabs);
			r.itemBardiche = Item("ItemBardiche", "Bardiche", prefabs);
			r.itemAxe = Item("ItemAxe", "Machado", prefabs);

			var grade = Obj("Grade", prefabs);
			grade.AddComponent<Grade>();
			// The 0.5 by 1.5 box is raised by half its height, so Grade stands on its origin from
			// y 0 to 1.5.
			Box(grade, 0.5f, 1.5f, 0, 0.75f);
			r.grade = grade;

			// Each enemy template gets its Animation clips, its body and 2D collider read back
			// from what Enemy added, and an extra Collider component; Esqueleto also gets a Slash
			// particle child.
			var esqueleto = Enemy("Esqueleto", prefabs, 1, 2);
			Esqueleto e = esqueleto.AddComponent<Esqueleto>();
			e.anim = Clips(esqueleto, "parado", 1f, "ataqueCavaleiro1", 0.6f, "morrendo", 1f);
			e._rigidbody = esqueleto.GetComponent<Rigidbody2D>();
			e.col2D = esqueleto.GetComponent<Collider2D>();
			e.col = esqueleto.AddComponent<Collider>();
			e.slash = Particles("Slash", esqueleto.transform);
			r.inimigoEsqueleto = esqueleto;

			var carrasco = Enemy("EsqueletoCarrasco", prefabs, 1.2f, 2.2f);
			EsqueletoCarrasco c = carrasco.AddComponent<EsqueletoCarrasco>();
			c.anim = Clips(carrasco, "idleCarrasco", 1f, "carrasco", 0.8f, "morrendo", 1f);
			c._rigidbody = carrasco.GetComponent<Rigidbody2D>();
			c.col2D = carrasco.GetComponent<Collider2D>();
			c.col = carrasco.AddComponent<Collider>();
			r.inimigoEsqueletoCarrasco = carrasco;

			var mago = Enemy("EsqueletoMago", prefabs, 1, 2);
			EsqueletoMago m = mago.AddComponent<EsqueletoMago>();
			m.anim = Clips(mago, "parado", 1f, "ataqueMagoB", 0.5f, "ataqueCavaleiro1", 0.6f, "morrendo", 1f);
			m._rigidbody = mago.GetComponent<Rigidbody2D>();
			m.col2D = mago.GetComponent<Collider2D>();
			m.col = mago.AddComponent<Collider>();
			// EsqueletoMago carries a spell template of its own under prefabs, plus several named
			// particle children.
			m.magiaBoss = Spell("MagiaMago", prefabs);
			m.slash = Particles("Slash", mago.transform);
			m.hitEspada = Particles("HitEspada", mago.transform);
			m.hitArco = Particles("HitArco", mago.transform);
			m.hitEnergia = Particles("HitEnergia", mago.transform);
			m.fumaca = Particles("Fumaca", mago.transform);
			r.inimigoEsqueletoMago = mago;

			var morcego = Enemy("Morcego", prefabs, 1, 1);
			// Enemy raises the box so it stands on the origin; resetting the offset centres
			// Morcego's 1 by 1 box on its origin instead.
			morcego.GetComponent<BoxCollider2D>().offset = Vector2.zero;
			morcego.AddComponent<Morcego>();
			r.inimigoMorcego = morcego;
		}

		/// <summary>
		/// An item is a 1 by 1 trigger standing on its origin (y 0 to 1); the items differ only in
		/// name and tag.
		/// </summary>
		static GameObject Item(string name, string tag, Transform prefabs)
		{
			var item = Obj(name, prefabs, tag: tag);
			Box(item, 1, 1, 0, 0.5f);
			return item;
		}

		/// <summary>
		/// Enemy templates are tagged Inimigo and get a kinematic body and a trigger raised by half
		/// its height so its bottom is at the origin: height 2 gives offset 1 and spans y 0 to 2.
		/// </summary>
		static GameObject Enemy(string name, Transform prefabs, float width, float height)
		{
			var enemy = Obj(name, prefabs, tag: "Inimigo");
			Body(enemy, true);
			Box(enemy, width, height, 0, height / 2);
			return enemy;
		}

		/// <summary>A spell that flies left and strikes the player (MagiaBoss).</summary>
		static GameObject Spell(string name, Transform prefabs)
		{
			var spell = Obj(name, prefabs);
			spell.AddComponent<MagiaBoss>();
			// Unlike enemies and shots it gets no Rigidbody2D, only a centred 1 by 1 trigger.
			Box(spell, 1, 1);
			return spell;
		}

		/// <summary>One of the hero's shots: a trigger on a kinematic body with its attack tag.</summary>
		static GameObject Shot(string name, Transform prefabs, string tag, float width = 1, float height = 0.5f)
		{
			var shot = Obj(name, prefabs, tag: tag);
			Body(shot, true);
			// Shot boxes are raised by 1 on a kinematic body: with the default 1 by 0.5 size a
			// shot covers local y 0.75 to 1.25.
			Box(shot, width, height, 0, 1);
			return shot;
		}

		/// <summary>
		/// Cannon balls get a 2 by 2 box instead of 1 by 0.5; speed is stored as vel, and the
		/// callers pass 0 for Flecha and TiroPistola and 5 for Flecha2 and BalaCanhao.
		/// </summary>
		static GameObject Arrow(string name, Transform prefabs, string tag, int speed, bool cannon = false)
		{
			GameObject shot = Shot(name, prefabs, tag, cannon ? 2 : 1, cannon ? 2 : 0.5f);
			var arrow = shot.AddComponent<FlechaArqueiro>();
			arrow.vel = speed;
			arrow.isCannon = cannon;
			return shot;
		}

		/// <summary>
		/// Unlike the other shots, the axe gets a dynamic body with gravity scale 1 and keeps a
		/// reference to the player; its tag AtkEspada2 is shared with two melee hitboxes.
		/// </summary>
		static GameObject Axe(string name, Transform prefabs, Player player)
		{
			var axe = Obj(name, prefabs, tag: "AtkEspada2");
			var attack = axe.AddComponent<MachadoAtaque>();
			attack.rigid = Body(axe, false);
			attack.rotate = axe.AddComponent<AutoRotate>();
			attack.player = player;
			Box(axe, 1, 1);
			return axe;
		}

		/// <summary>
		/// Builds the GameUI behaviour and four panels: the in-game HUD, start, end and pause.
		/// Every public Sprite field of GameUI is first filled with art named after the field.
		/// Start, end and pause come from Panel and start hidden with a title text; HudGame is a
		/// plain inactive object.
		/// </summary>
		static GameUI MakeGameUI(Transform canvas, PopUp popUp)
		{
			var ui = Obj("GameUI", canvas).AddComponent<GameUI>();
			foreach (FieldInfo f in typeof(GameUI).GetFields())
				if (f.FieldType == typeof(Sprite)) f.SetValue(ui, Art(f.Name));

			var game = Obj("HudGame", canvas, active: false);
			ui._hudGame = game;
			ui.labelCoins = Label("Coins", game.transform);
			ui.labelMeters = Label("Meters", game.transform);
			ui.labelLevel = Label("Level", game.transform);
			ui.hpPotion = Label("HpPotions", game.transform);
			ui.manaPotion = Label("ManaPotions", game.transform);
			ui.hpBar = Picture("HpBar", game.transform);
			ui.manaBar = Picture("ManaBar", game.transform);
			ui.charFace = Picture("Face", game.transform);
			ui.attackSprite = Picture("AttackButton", game.transform);
			ui.skill1Sprite = Picture("Skill1Button", game.transform);
			ui.skill2Slide = Picture("Skill2Cooldown", game.transform);
			// The skill 2 icon is a child of its cooldown picture, so it moves and hides with it.
			ui.skill2Sprite = Picture("Skill2Button", ui.skill2Slide.transform);
			// The ammo label sits two levels down, under AmmoBox inside the inactive AmmoPanel.
			var ammoPanel = Obj("AmmoPanel", game.transform, active: false);
			ui.labelAmmo = Label("Ammo", Obj("AmmoBox", ammoPanel.transform).transform);
			// Boss health bar and label are grouped under one inactive object, so a single
			// SetActive covers both.
			ui.bossHpGo = Obj("BossHp", game.transform, active: false);
			ui.bossHP = Picture("BossHpBar", ui.bossHpGo.transform);
			ui.bossHpLabel = Label("BossLevel", ui.bossHpGo.transform);

			var start = Panel("HudStart", canvas, "Tap to run");
			var hudStart = start.AddComponent<HudStart>();
			ui._hudStart = start;
			hudStart.gameUI = ui;
			hudStart.popUpMsg = popUp;
			// These buttons start hidden; while every object listed for a method in buttons is
			// inactive, Session refuses to press it.
			hudStart.winAngelWing = Button("WinAngelWing", start.transform, "Watch a video: win an Angel Wing", false).gameObject;
			hudStart.winHealthPotion = Button("WinHealthPotion", start.transform, "Watch a video: win two Health Potions", false).gameObject;
			hudStart.win100coins = Button("Win100Coins", start.transform, "Watch a video: win 100 coins", false).gameObject;
			buttons["HudStart.WinAngelWingClicked"] = new[] { hudStart.winAngelWing };
			buttons["HudStart.WinHpPotionClicked"] = new[] { hudStart.winHealthPotion };
			buttons["HudStart.Win100CoinsClicked"] = new[] { hudStart.win100coins };

			var end = Panel("HudEnd", canvas, "Game over");
			var hudEnd = end.AddComponent<HUDEnd>();
			ui._hudEnd = end;
			hudEnd.angelLabel = Label("AngelWings", end.transform);
			hudEnd.recordsBossLabel = Label("BossRecord", end.transform);
			hudEnd.recordsDistanceLabel = Label("DistanceRecord", end.transform);

			var pause = Panel("HudPause", canvas, "Paused");
			// The pause panel is also the parent of the audio toggle that Dungeon adds later.
			pause.AddComponent<HUDPause>();
			ui._hudPause = pause;
			return ui;
		}

		/// <summary>
		/// Builds the hero at x -4: a dynamic body with gravity scale 3, a solid 1 by 2 box on its
		/// origin, Animation clips, one child per class look, particle effects, melee hitboxes and
		/// the attack and skill templates. Shot templates go under prefabs; hitboxes and effects
		/// that move with the hero are children of its transform.
		/// </summary>
		static Player MakePlayer(Transform prefabs, GameUI ui, Gameplay gameplay)
		{
			var go = Obj("Player", null, -4, 0, tag: "Player");
			Transform t = go.transform;
			var player = go.AddComponent<Player>();
			player._rigidbody2D = Body(go, false, 3);
			Box(go, 1, 2, 0, 1, trigger: false);
			player.anim = Clips(go, "corrida2", 0.6f, "corridaCarrasco", 0.6f, "parado", 1f, "pulo", 0.8f,
				"campones", 0.5f, "cavaleiro1", 0.5f, "cavaleiro2", 0.5f, "pirata", 0.5f, "pirataTiro", 0.4f,
				"canhao", 0.6f, "carrasco1", 0.7f, "mago", 0.5f, "arqueiro1", 0.5f, "arqueiro2", 0.6f,
				"viking1", 0.5f, "viking2", 0.5f, "especialArqueiro2", 1f, "especialCavaleiro1", 1f,
				"especialCavaleiro2", 1f, "especialMago1", 1f, "especialCarrasco", 1f, "morrendo", 1f);
			// GroundCheck gets no component; it is a bare marker child at the hero's origin.
			Obj("GroundCheck", t);
			// whatIsGround is not public, so it is set through Make.Set; the mask has only bit 8
			// set, the ground layer.
			Set(player, "whatIsGround", (LayerMask)(1 << GroundLayer));
			player.gamePlay = gameplay;
			player.gameUI = ui;
			player.rendererBase = Look(Obj("Body", t), "Hero");
			player.texBaseVivo = new Texture("heroAlive");
			player.texBaseMorto = new Texture("heroDead");
			player.audioCorrida = Obj("RunSound", t).AddComponent<AudioSource>();

			// Only Campones starts active; every other class child starts hidden.
			player.campones = Obj("Campones", t);
			player.guerreiro1 = Obj("Guerreiro1", t, active: false);
			player.guerreiro2 = Obj("Guerreiro2", t, active: false);
			player.mago1 = Obj("Mago1", t, active: false);
			player.mago2 = Obj("Mago2", t, active: false);
			player.arqueiro1 = Obj("Arqueiro1", t, active: false);
			player.arqueiro2 = Obj("Arqueiro2", t, active: false);
			player.pirata1 = Obj("Pirata1", t, active: false);
			player.pirata2 = Obj("Pirata2", t, active: false);
			player.canhao = Obj("Canhao", t, active: false);
			player.headsman = Obj("Headsman", t, active: false);
			player.blackguard = Obj("Blackguard", t, active: false);
			player.viking = Obj("Viking", t, active: false);
			player.vikingKing = Obj("VikingKing", t, active: false);
			// The axe children sit under Viking and VikingKing, so they inherit those objects'
			// inactive state.
			player.machado1 = Obj("Machado1", player.viking.transform);
			player.machado2_D = Obj("Machado2D", player.vikingKing.transform);
			player.machado2_E = Obj("Machado2E", player.vikingKing.transform);
			player.imunidadeObj = Obj("Immunity", t, active: false);

			// chuva is skipped because it is built below on its own ArrowRain child with a tag and
			// a box; every other public ParticleSystem field gets a child at local (0, 1).
			foreach (FieldInfo f in typeof(Player).GetFields())
				if (f.FieldType == typeof(ParticleSystem) && f.Name != "chuva") f.SetValue(player, Particles(f.Name, t, 0, 1));
			// The rain is a 12 by 5 trigger at local (10, 2.5), covering x 4 to 16 and y 0 to 5
			// relative to the hero.
			var rain = Obj("ArrowRain", t, 10, 2.5f, tag: "AtkArco");
			player.chuva = rain.AddComponent<ParticleSystem>();
			Box(rain, 12, 5);

			// ChargeP2 and ChargeP3 are children of ChargeP1, not of the charge object itself.
			var charge = Obj("ChargeEffect", t).AddComponent<ChargingSkillEffect>();
			charge.p1 = Particles("ChargeP1", charge.transform);
			charge.p2 = Particles("ChargeP2", charge.p1.transform);
			charge.p3 = Particles("ChargeP3", charge.p1.transform);
			player.chargeEffect = charge;

			// All melee hitboxes share the local point (1.5, 1) and differ only in size and tag:
			// Fork, Sword and Cutlass use AtkEspada, Sword2 and Bardiche use AtkEspada2.
			player.colLanca = Melee("ForkHit", t, "AtkEspada", 2, 2);
			player.colEspada = Melee("SwordHit", t, "AtkEspada", 2, 2);
			player.colEspada2 = Melee("Sword2Hit", t, "AtkEspada2", 2.5f, 2);
			player.colBardiche = Melee("BardicheHit", t, "AtkEspada2", 3, 2.5f);
			player.colEspadaPirata = Melee("CutlassHit", t, "AtkEspada", 2, 2);

			player.flecha = Arrow("Flecha", prefabs, "AtkArco", 0);
			player.flecha2 = Arrow("Flecha2", prefabs, "AtkArco", 5);
			player.tiroPistola = Arrow("TiroPistola", prefabs, "AtkPistola", 0);
			player.skillCanhao = Arrow("BalaCanhao", prefabs, "SkillCanhao", 5, true);
			// Magia and Magia2 share the EnergiaMago behaviour and differ only in tag.
			player.magia = Shot("Magia", prefabs, "AtkCajado");
			player.magia.AddComponent<EnergiaMago>();
			player.magia2 = Shot("Magia2", prefabs, "AtkCajado2");
			player.magia2.AddComponent<EnergiaMago>();
			player.skillGuerreiro = Shot("OndaEspada", prefabs, "SkillEspada", 1.5f, 3);
			player.skillGuerreiro.AddComponent<SkillGuerreiro>();

			var dragon = Obj("Dragao", prefabs, tag: "SkillCajado");
			var skillDragao = dragon.AddComponent<SkillDragao>();
			// The curve starts and ends at 0 and reaches -6.5 at time 0.5.
			skillDragao.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, -6.5f), new Keyframe(1, 0));
			skillDragao.parte1 = Particles("Chamas", dragon.transform);
			// Gravity scale 0 keeps this dynamic body from falling.
			Body(dragon, false, 0);
			Box(dragon, 1.5f, 1.5f);
			player.skillMago = dragon;

			player.machadoTipo1 = Axe("Machado", prefabs, player);
			player.machadoTipo2 = Axe("MachadoRei", prefabs, player);

			// GuilhotinaPequena is a template under prefabs with a dynamic body, while
			// GuilhotinaGrande below is an inactive child of the hero; both carry the
			// SkillGuilhotinaG tag.
			var small = Obj("GuilhotinaPequena", prefabs, tag: "SkillGuilhotinaG");
			var guilhotinaP = small.AddComponent<GuilhotinaP>();
			guilhotinaP._rigid = Body(small, false);
			Box(small, 1, 2);
			player.guilhotinaPequena = small;

			var big = Obj("GuilhotinaGrande", t, 3, 0, active: false, tag: "SkillGuilhotinaG");
			// This curve rises linearly from 0 at time 0 to 1 at time 1.
			big.AddComponent<Guilhotina>().curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			Box(big, 4, 3, 0, 1.5f);
			player.guilhotinaGrande = big;

			// A tall 1.5 by 10 trigger, raised by 1 like every Shot; RandomizeThunder receives
			// three textures and the Raio quad.
			var thunder = Shot("Trovao", prefabs, "SkillThunder", 1.5f, 10);
			var randomize = thunder.AddComponent<RandomizeThunder>();
			randomize.quad = Look(Obj("Raio", thunder.transform), "Raio");
			randomize.raios = new[] { new Texture2D("raio1"), new Texture2D("raio2"), new Texture2D("raio3") };
			player.skillThunder = thunder;

			// BuracoNegro starts as an inactive child at local (8, 3), and its 8 by 6 box is also
			// kept on the behaviour as col.
			var hole = Obj("BuracoNegro", t, 8, 3, active: false, tag: "buracoNegro");
			var buraco = hole.AddComponent<BuracoNegro>();
			buraco.col = Box(hole, 8, 6);
			buraco.part = Particles("Vortex", hole.transform);
			player.buracoNegro = hole;
			return player;
		}

		/// <summary>
		/// Every melee hitbox starts inactive at local (1.5, 1) on the hero; with width 2 it covers
		/// local x 0.5 to 2.5.
		/// </summary>
		static GameObject Melee(string name, Transform player, string tag, float width, float height)
		{
			var hit = Obj(name, player, 1.5f, 1, active: false, tag: tag);
			Box(hit, width, height);
			return hit;
		}

		/// <summary>
		/// Builds the inactive Boss at x -17. The root holds the kinematic body, animation, audio
		/// and effects, while the hit box sits on a BossHitbox child whose ParticleCollision points
		/// back at the root through pai. The Boss gets its own MagiaBoss template and references to
		/// the player and UI.
		/// </summary>
		static Boss MakeBoss(Transform prefabs, Player player, GameUI ui)
		{
			var go = Obj("Boss", null, -17, 0, active: false, tag: "Inimigo");
			var boss = go.AddComponent<Boss>();
			Body(go, true);
			var hitbox = Obj("BossHitbox", go.transform, tag: "Inimigo");
			boss.col2D = Box(hitbox, 4, 3, 0, 1.5f); // at its strike point (x 0) the hero's melee reaches it
			hitbox.AddComponent<ParticleCollision>().pai = go;
			boss.anim = Clips(go, "voou1", 1f, "voou2", 1f, "voou3", 1f, "ataque_boss_1", 0.8f, "ataque_boss_4", 0.8f,
				"morrendo", 1f, "vaiembora", 0.875f);
			boss.magiaBoss = Spell("MagiaBoss", prefabs);
			boss.perso = player;
			boss.gameUi = ui;
			boss.almas = Particles("Almas", go.transform);
			boss.EfeitoMorte = Particles("EfeitoMorte", go.transform);
			boss._audio = go.AddComponent<AudioSource>();
			boss._renderer = Look(Obj("BossBody", go.transform), "Boss");
			return boss;
		}

		/// <summary>
		/// Builds the inactive Bruxa at (-17, 4). Unlike the Boss it has no Rigidbody2D, and its
		/// 1.5 by 2.5 box sits on the root, spanning y 0 to 2.5. It gets two spell templates, a
		/// RaioBruxa template with a 20 by 0.5 box and two textures, hidden Varinha and Cranio
		/// children, and its effects.
		/// </summary>
		static Bruxa MakeBruxa(Transform prefabs, Player player, GameUI ui)
		{
			var go = Obj("Bruxa", null, -17, 4, active: false, tag: "Inimigo");
			var bruxa = go.AddComponent<Bruxa>();
			bruxa.col2D = Box(go, 1.5f, 2.5f, 0, 1.25f);
			bruxa.anim = Clips(go, "voouBruxa2", 1f, "arremessandoCranio", 0.8f, "BruxaOlhando", 1f, "bruxaRizada", 1.5f,
				"bruxaVarinha", 1.4f, "carregandoCranio", 1f, "morreu", 1.2f, "vaiEmbora", 0.875f);
			bruxa.cranioPerto = Spell("CranioPerto", prefabs);
			bruxa.cranioLonge = Spell("CranioLonge", prefabs);
			var lightning = Obj("RaioBruxa", prefabs);
			var raio = lightning.AddComponent<RaioBruxa>();
			raio.quad = Look(Obj("Raio", lightning.transform), "Raio");
			raio.raios = new[] { new Texture2D("raioBruxa1"), new Texture2D("raioBruxa2") };
			Box(lightning, 20, 0.5f);
			bruxa.raioVarinha = lightning;
			bruxa.varinha = Obj("Varinha", go.transform, active: false);
			bruxa.cranio = Obj("Cranio", go.transform, active: false);
			bruxa.particulaCaveira = Particles("ParticulaCaveira", go.transform);
			// Particles makes active objects, so these two are switched off right after creation.
			bruxa.particulaCaveira.gameObject.SetActive(false);
			bruxa.particulaVarinha = Particles("ParticulaVarinha", go.transform);
			bruxa.particulaVarinha.gameObject.SetActive(false);
			bruxa.perso = player;
			bruxa.gameUi = ui;
			bruxa.estrelas = Particles("Estrelas", go.transform);
			bruxa.EfeitoMorte = Particles("EfeitoMorte", go.transform);
			bruxa._audio = go.AddComponent<AudioSource>();
			bruxa._renderer = Look(Obj("BruxaBody", go.transform), "Bruxa");
			return bruxa;
		}
	}
}
