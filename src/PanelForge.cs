/*
 * Drives a forge shop panel where the player browses a fixed array of items, crafts locked ones
 * with ingots, equips unlocked ones, or melts coins into an ingot. OnEnable copies coins, ingots,
 * unlock flags and equipped names from GameCore.Instancia into the local items array. Each
 * navigation or button handler then changes itemIndex or item state and calls refreshHUD, which
 * shows the current item's object and picks the visible button. Equipped state is kept both as
 * per-item flags and as the equipedAmulet and equipedRing names, which PressedEquip updates
 * together before notifying GameCore.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PanelForge : MonoBehaviour {

    [Serializable]
    public struct itemInfo {
        public ForgedItens itemName;
        public GameObject itemObj;
        public string itemText;
        public int price;
        public bool unlocked;
        public bool equiped;
    }
    public itemInfo[] items;
    public PopUp popUpMsg;

    public Text moneyLabel;
    public Text ingotLabel;

    public itemInfo selectedItem;
    public GameObject buttomIngot;
    public GameObject buttomEquip;
    public GameObject equipped;
    public GameObject buttomPayWithIngot;

    public Image imageItem;
    public Text ingotCostLabel;
    public Text itemText;
    public Text itemName;

    public string equipedAmulet;
    public string equipedRing;

    public GameObject activedItem;

    private int itemIndex;

    // Use this for initialization
    void Start() {

    }

    void OnEnable() {
        moneyLabel.text = GameCore.Instancia.coins + string.Empty;
        ingotLabel.text = GameCore.Instancia.ingots + string.Empty;
        itemIndex = 0;
        equipedAmulet = GameCore.Instancia.amuletEquipped;
        equipedRing = GameCore.Instancia.ringEquipped;
        // Indices 1 to 9 are tied to specific GameCore flags, so items needs at least ten entries
        // in this order; index 0 gets no unlock flag from GameCore.
        items[1].unlocked = GameCore.Instancia.LuckyAmuletOfSword; // retriving unlocked items
        items[2].unlocked = GameCore.Instancia.LuckyAmuletOfStaff;
        items[3].unlocked = GameCore.Instancia.LuckyAmuletOfBow;
        items[4].unlocked = GameCore.Instancia.SpiritRing;
        items[5].unlocked = GameCore.Instancia.FortitudeRing;
        items[6].unlocked = GameCore.Instancia.MasterRing;
        items[7].unlocked = GameCore.Instancia.LuckyAmuletOfCutless;
        items[8].unlocked = GameCore.Instancia.LuckyAmuletOfBardiche;
        items[9].unlocked = GameCore.Instancia.LuckyAmuletOfAxe;
        for (int i = 1; i < items.Length; i++) { // retriving equipped items
            // An entry is flagged equipped when its enum name as text matches either equipped name
            // from GameCore; every other entry from index 1 on is cleared.
            if (items[i].itemName.ToString() == GameCore.Instancia.amuletEquipped || items[i].itemName.ToString() == GameCore.Instancia.ringEquipped) {
                items[i].equiped = true;
            } else {
                items[i].equiped = false;
            }
        }

        refreshHUD();
    }

    public void NextItem() {
        equipped.SetActive(false);
        buttomIngot.SetActive(false);
        buttomPayWithIngot.SetActive(false);
        // Wraps forward: with ten items, index 9 goes back to 0.
        if (itemIndex != items.Length - 1) {
            itemIndex++;
        } else {
            itemIndex = 0;
        }
        refreshHUD();
    }

    public void PressedEquip() {
        // Clears the flag of every entry whose name matches the current amulet or ring name,
        // before the selected entry is flagged below.
        for (int i = 1; i < items.Length; i++) { // unequip current amulet and ring
            if (items[i].itemName.ToString() == equipedAmulet || items[i].itemName.ToString() == equipedRing) {
                items[i].equiped = false;
            }
        }
        items[itemIndex].equiped = true;
        // The slot is chosen by substring of the enum name. A name containing "Amulet" replaces
        // equipedAmulet and one containing "Ring" replaces equipedRing. Any other name changes
        // neither string but is still flagged and passed to EquipItem.
        if (items[itemIndex].itemName.ToString().Contains("Amulet")) {
            equipedAmulet = items[itemIndex].itemName.ToString();
        } else if (items[itemIndex].itemName.ToString().Contains("Ring")) {
            equipedRing = items[itemIndex].itemName.ToString();
        }
        GameCore.Instancia.EquipItem(items[itemIndex].itemName);
        popUpMsg.ShowMensg("\n" + AddSpacesToSentence(items[itemIndex].itemName.ToString()) + "\nequipped!");
        refreshHUD();
    }

    public void PressedForge() {
        // GoldIngot is the ingot entry. Pressing forge on it turns 1000 coins into 1 ingot
        // instead of crafting.
        if (items[itemIndex].itemName == ForgedItens.GoldIngot) {
            // Melting needs at least 1000 coins; exactly 1000 succeeds and leaves 0.
            if (GameCore.Instancia.coins >= 1000) {
                popUpMsg.ShowMensg("\nYou melted 1000\ncoins into a Gold Ingot!");
                GameCore.Instancia.AddMoedas(-1000, true);
                GameCore.Instancia.AddIngot(1);
            } else {
                popUpMsg.ShowMensg("\nNot enough\nCoins!");
            }
        } else if (GameCore.Instancia.ingots >= items[itemIndex].price) {
            items[itemIndex].unlocked = true;
            GameCore.Instancia.UnlockItem(items[itemIndex].itemName);
            popUpMsg.ShowMensg("You crafted a\n" + AddSpacesToSentence(items[itemIndex].itemName.ToString()) + ".\n You can equip it now!");
            GameCore.Instancia.AddIngot(-items[itemIndex].price);
        } else {
            popUpMsg.ShowMensg("Not enough\nMaterials!");
        }
        refreshHUD();
        // refreshHUD never touches the coin and ingot labels, so they are rewritten here after the
        // purchase.
        moneyLabel.text = GameCore.Instancia.coins + string.Empty;
        ingotLabel.text = GameCore.Instancia.ingots + string.Empty;
    }

    public void PreviousItem() {
        if (itemIndex != 0) {
            itemIndex--;
        } else {
            // Wraps backward from 0 to the last index.
            itemIndex = items.Length - 1;
        }
        refreshHUD();
    }

    public void refreshHUD() {
        buttomIngot.SetActive(false);
        buttomEquip.SetActive(false);
        equipped.SetActive(false);
        buttomPayWithIngot.SetActive(false);
        // Hides the previously shown object before switching the reference, so activedItem must
        // already point to an object before the first call.
        activedItem.SetActive(false);
        activedItem = items[itemIndex].itemObj;
        activedItem.SetActive(true);
        if (items[itemIndex].itemName == ForgedItens.GoldIngot) {
            itemName.text = "Gold Ingot";
            buttomIngot.SetActive(true);
            itemText.text = items[itemIndex].itemText;

        } else {
            itemName.text = AddSpacesToSentence(items[itemIndex].itemName.ToString());
            ingotCostLabel.text = items[itemIndex].price + string.Empty;
            itemText.text = items[itemIndex].itemText;
            // itemInfo is a struct, so this is a copy; later changes to items[itemIndex] reach
            // selectedItem only on the next refresh. The GoldIngot branch leaves it and
            // ingotCostLabel unchanged.
            selectedItem = items[itemIndex];

            if (items[itemIndex].unlocked) {
                if (items[itemIndex].equiped) {
                    equipped.SetActive(true);
                } else {
                    buttomEquip.SetActive(true);
                }
            } else {
                buttomPayWithIngot.SetActive(true);
            }
        }
    }

    private string AddSpacesToSentence(string text) {
        if (string.IsNullOrEmpty(text))
            return string.Empty;
        
        StringBuilder newText = new StringBuilder(text.Length * 2);
        newText.Append(text[0]);
        
        for (int i = 1; i < text.Length; i++) {
            // Adds a space before each uppercase letter not already after a space, so
            // "LuckyAmuletOfSword" becomes "Lucky Amulet Of Sword". The first character never gets
            // one, and consecutive capitals are split: "ABc" becomes "A Bc".
            if (char.IsUpper(text[i]) && text[i - 1] != ' ')
                newText.Append(' ');
            newText.Append(text[i]);
        }
        
        return newText.ToString();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
