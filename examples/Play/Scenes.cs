/*
 * Registers the scene builders by name and holds the two lookup tables that Session's press
 * command reads, which Dungeon and MainMenu fill while they build. Each builder creates objects
 * with the Make helpers and wires them into the game's behaviours. The pop-up, panel and button
 * helpers here are shared by the menu and the dungeon, and Forge fills the forge panel from two
 * parallel tables.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Play.Make;

namespace Play
{
	/// <summary>
	/// The game's scenes, built in code as the engine's scene files would hold them: the real
	/// behaviours with their fields wired, prefabs as templates under an inactive holder, blank art.
	/// </summary>
	static partial class Scenes
	{
		/// <summary>Toggles and the method that their change calls, for the press command.</summary>
		internal static readonly Dictionary<string, Toggle> toggles = new Dictionary<string, Toggle>();

		/// <summary>Buttons that a script hides and shows, and the method that they call.</summary>
		internal static readonly Dictionary<string, GameObject[]> buttons = new Dictionary<string, GameObject[]>();

		/// <summary>
		/// These names are what Session loads; loader is the one Program asks for when no scene is
		/// named.
		/// </summary>
		public static void Register()
		{
			Host.RegisterScene("loader", Loader);
			Host.RegisterScene("mainMenu", MainMenu);
			Host.RegisterScene("dungeon", Dungeon);
			Host.RegisterScene("tweenChain", TweenChain);
			Host.RegisterScene("tweenFlow", TweenFlow);
		}

		static void Loader()
		{
			var core = Obj("GameCore");
			GameCore gameCore = core.AddComponent<GameCore>();
			// The loading bar is a separate root object; only its slider is handed on, through
			// gameCore.loading.
			core.AddComponent<DontDestroy>();
			var bar = Obj("LoadingBar");
			gameCore.loading = bar.AddComponent<Loading>();
			gameCore.loading.progressBar = Obj("LoadingSlider", bar.transform).AddComponent<Slider>();
		}

		/// <summary>
		/// The pop-up starts hidden and stores only its message label; the OK label is created but
		/// not kept.
		/// </summary>
		static PopUp MakePopUp(Transform parent)
		{
			var go = Obj("PopUp", parent, active: false);
			var popUp = go.AddComponent<PopUp>();
			popUp.msg = Label("PopUpText", go.transform);
			Label("PopUpOk", go.transform, "OK");
			return popUp;
		}

		/// <summary>A panel whose own Text is its title, so that show tells which panel is open.</summary>
		static GameObject Panel(string name, Transform parent, string title, bool active = false)
		{
			// The title is set before SetActive, so a panel built inactive still carries it.
			var go = Obj(name, parent);
			go.AddComponent<Text>().text = title;
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// A button here is only a labelled Text object; Session's press command invokes methods
		/// directly, so no click handler is wired.
		/// </summary>
		static Text Button(string name, Transform parent, string caption, bool active = true)
		{
			Text label = Label(name, parent, caption);
			label.gameObject.SetActive(active);
			return label;
		}

		/// <summary>
		/// Builds the menu canvas with PanelMain showing and the other panels hidden, plus a
		/// looping menu theme whose AudioSource is the only one given to the audio control.
		/// </summary>
		static void MainMenu()
		{
			var canvas = Obj("Canvas");
			var menu = Obj("MainMenu", canvas.transform).AddComponent<HUDMainMenu>();
			menu.animPlayer = Clips(Obj("Hero", null, -3, 0), "parado", 1f, "corrida", 0.8f);
			PopUp popUp = MakePopUp(canvas.transform);
			menu.popUpMsg = popUp;

			GameObject main = Panel("PanelMain", canvas.transform, "Dungeon runner", true);
			menu.panelMain = main;
			menu.treasureTime = Label("TreasureTime", main.transform);
			var music = Obj("Music").AddComponent<AudioSource>();
			music.clip = new AudioClip("menuTheme");
			music.loop = true;
			music.Play();
			var audio = Obj("AudioControl").AddComponent<AudioControl>();
			audio.audioToggle = Obj("AudioToggle", main.transform).AddComponent<Toggle>();
			audio.audios = new[] { music };
			// Same key as in Dungeon; the scene built last owns the entry, since the indexer
			// overwrites it.
			toggles["AudioControl.toggleAudioMute"] = audio.audioToggle;

			GameObject classes = Panel("PanelClasses", canvas.transform, "Classes");
			menu.panelClasses = classes;
			// Prices show "-" until something else writes them.
			menu.warriorpack = Label("PriceWarriorPack", classes.transform, "-");
			menu.sorcererpack = Label("PriceSorcererPack", classes.transform, "-");
			menu.archerpack = Label("PriceArcherPack", classes.transform, "-");
			menu.piratepack = Label("PricePiratePack", classes.transform, "-");
			menu.headsmanpack = Label("PriceHeadsmanPack", classes.transform, "-");
			menu.vikingpack = Label("PriceVikingPack", classes.transform, "-");

			GameObject shopPanel = Panel("PanelShop", canvas.transform, "Shop");
			var shop = shopPanel.AddComponent<HUDShop>();
			menu.panelShop = shopPanel;
			menu._HUDShop = shop;
			shop.moneyLabel = Label("ShopCoins", shopPanel.transform);
			shop.hpPotions = Label("ShopHpPotions", shopPanel.transform);
			shop.manaPotions = Label("ShopManaPotions", shopPanel.transform);
			shop.angelWing = Label("ShopAngelWings", shopPanel.transform);
			shop.restore = Obj("Restore", shopPanel.transform);
			shop.popUpMsg = popUp;
			menu.coins2000 = Label("PriceCoins2000", shopPanel.transform, "-");

			GameObject treasures = Panel("PanelTreasures", canvas.transform, "Daily treasure");
			menu.panelTeasures = treasures;
			Clips(Obj("Chest", treasures.transform), "open", 1f);

			menu.panelForge = Forge(canvas.transform, popUp);
			menu.panelAchievs = Panel("PanelAchievs", canvas.transform, "Achievements");

			var loadingPanel = Obj("Loading", canvas.transform, active: false);
			menu.loading = loadingPanel.AddComponent<Loading>();
			menu.loading.progressBar = Obj("LoadingSlider", loadingPanel.transform).AddComponent<Slider>();
		}

		/// <summary>
		/// Parallel to forgePrices and to the ForgedItens values: entry i of each describes item i,
		/// so both arrays must keep the same length and order.
		/// </summary>
		static readonly string[] forgeTexts =
		{
			"Melt 1000 coins into a gold ingot.",
			"More swords come your way.",
			"More staffs come your way.",
			"More bows come your way.",
			"Mana comes back faster.",
			"Five more hit points.",
			"Skill 2 comes back in 20 seconds.",
			"More cutlasses come your way.",
			"More bardiches come your way.",
			"More axes come your way."
		};

		static readonly int[] forgePrices = { 0, 3, 3, 3, 4, 4, 6, 3, 3, 3 };

		/// <summary>
		/// Builds the forge panel, its labels, four hidden buttons and one itemInfo per text. The
		/// buttons entries make Session refuse PressedForge unless Melt or Pay is visible, and
		/// PressedEquip unless Equip is.
		/// </summary>
		static GameObject Forge(Transform parent, PopUp popUp)
		{
			GameObject panel = Panel("PanelForge", parent, "Forge");
			var forge = panel.AddComponent<PanelForge>();
			forge.popUpMsg = popUp;
			forge.moneyLabel = Label("ForgeCoins", panel.transform);
			forge.ingotLabel = Label("ForgeIngots", panel.transform);
			forge.itemName = Label("ItemName", panel.transform);
			forge.itemText = Label("ItemText", panel.transform);
			forge.ingotCostLabel = Label("IngotCost", panel.transform);
			forge.imageItem = Picture("ItemImage", panel.transform);
			forge.buttomIngot = Button("ButtonMelt", panel.transform, "Melt", false).gameObject;
			forge.buttomEquip = Button("ButtonEquip", panel.transform, "Equip", false).gameObject;
			forge.equipped = Button("Equipped", panel.transform, "Equipped", false).gameObject;
			forge.buttomPayWithIngot = Button("ButtonPay", panel.transform, "Pay", false).gameObject;
			buttons["PanelForge.PressedForge"] = new[] { forge.buttomIngot, forge.buttomPayWithIngot };
			buttons["PanelForge.PressedEquip"] = new[] { forge.buttomEquip };
			forge.items = new PanelForge.itemInfo[forgeTexts.Length];
			for (int i = 0; i < forge.items.Length; i++)
			{
				// The index is cast to ForgedItens, so each item's object name is built from the
				// enum value's name.
				var item = (ForgedItens)i;
				forge.items[i] = new PanelForge.itemInfo
				{
					itemName = item,
					itemObj = Obj("Item" + item, panel.transform, active: false),
					itemText = forgeTexts[i],
					price = forgePrices[i]
				};
			}
			// The first item's object starts as activedItem, though like the others it was created
			// inactive.
			forge.activedItem = forge.items[0].itemObj;
			return panel;
		}
	}
}
