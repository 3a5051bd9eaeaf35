/*
 * Drives the in-game HUD through UI elements and sprites assigned in the Inspector. On Start it
 * copies the potion counts from GameCore.Instancia into their labels, so GameCore must have woken
 * first. The bar methods turn integer values into Image fill fractions. ChangePortrait swaps the
 * face, attack button and skill sprites for the chosen Classe, shows the second-skill gauge only
 * for the upgraded classes and tints it with a colour from Recursos.Instancia.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour {

	public GameObject _hudGame;
	public GameObject _hudStart;
	public GameObject _hudEnd;
	public GameObject _hudPause;
	public Text labelCoins;
	public Text labelMeters;
	public Text labelLevel;
	
	public Text hpPotion;
	public Text manaPotion;
	
	public Image hpBar;
	public Image manaBar;
	public Image charFace;
	
	public Image attackSprite;
	public Image skill1Sprite;
	public Image skill2Sprite;
	public Image skill2Slide;

	public Image bossHP;
	public Text bossHpLabel;
	public GameObject bossHpGo;

	public Sprite peasantface;
	
	public Sprite warriorface;
	public Sprite templarface;
	
	public Sprite sorcererface;
	public Sprite magicianface;
	
	public Sprite archeryface;
	public Sprite crossbowmanface;
	public Sprite reaperface;
	
	public Sprite skeletonface;
	
	public Sprite pirateface;
	public Sprite pirateCaptainface;
	
	public Sprite cutelo1;
	public Sprite canhao;
	public Sprite pistola;
	
	public Sprite carrascoFace;
	public Sprite blackguardFace;
	public Sprite bardiche;
	public Sprite guilhotina;
	public Sprite guilhotinaGrande;
	


	public Sprite vikingFace;
	public Sprite vikingKingFace;
	public Sprite axeButton;
	public Sprite axeSkill;
	public Sprite axeSkill2;


	/// <summary>
	/// ammoChange and ChangePortrait show or hide the object two levels above this label, not the
	/// label itself.
	/// </summary>
	public Text labelAmmo;

	public Sprite forcado;
	public Sprite espada1;
	public Sprite espada2;
	public Sprite escudo;
	public Sprite skillwarrior;

	public Sprite cajado1;
	public Sprite cajado2;
	public Sprite dragao;
	public Sprite dragao2;
	
	public Sprite arco1;
	public Sprite arco2;
	public Sprite tirosArqueiro;
	public Sprite chuva;



	// Use this for initialization
	void Start () {
		// Adding "" turns the int into text. These labels are set only here in this class, so
		// later changes to the counts are not shown by it.
		manaPotion.text = GameCore.Instancia.manaPotion + "";
		hpPotion.text = GameCore.Instancia.hpPotion + "";
	}
	

	void Update () {
	
	}

	public void hpBarChange(int val, int max)
	{
		// max must be non-zero. val is cast to float so that, for example, 30 out of 120 gives
		// 0.25 instead of 0. Image.fillAmount clamps the result to the range 0 to 1.
		hpBar.fillAmount =  ((float)val / max);
	}

	/// <summary>
	/// Uses the same fraction as hpBarChange, so max must be non-zero.
	/// </summary>
	public void BossHpBarChange(int val, int max)
	{
		bossHP.fillAmount =  ((float)val / max);
	}

	public void manaBarChange(int val, int max)
	{
		manaBar.fillAmount = ((float)val / max);
		// Below 5, the first skill button is drawn at quarter opacity: val 4 dims it and val 5
		// restores full opacity. Only the alpha changes; the colour channels are kept.
		if (val <5)
			skill1Sprite.color = new Color(skill1Sprite.color.r,skill1Sprite.color.g,skill1Sprite.color.b,0.25f);
		else
			skill1Sprite.color = new Color(skill1Sprite.color.r,skill1Sprite.color.g,skill1Sprite.color.b,1f);
	}

	public void ammoChange(int val)
	{
		labelAmmo.text = val + "";
		// A value of 0 hides the ammo panel; any other value, including a negative one, shows it.
		labelAmmo.transform.parent.parent.gameObject.SetActive(val == 0?false:true);
	}


	public void skill2Change(float val)
	{
		// val is used directly as the fill fraction, so callers pass values from 0 to 1.
		skill2Slide.fillAmount = val;
	}

	public void ChangePortrait(Classe cl)
	{
		// The ammo panel is hidden on every class change; ammoChange shows it again when a
		// non-zero count arrives.
		labelAmmo.transform.parent.parent.gameObject.SetActive(false);
		// Base classes hide the second-skill gauge, while each upgraded class shows it and tints
		// it; a Classe with no case keeps the previous sprites.
		switch(cl)
		{
		// Peasant hides both skill controls, leaving only the attack button.
		case Classe.Peasant:
			charFace.sprite = peasantface;
			attackSprite.sprite = forcado;
			skill1Sprite.gameObject.SetActive(false);
			skill2Slide.gameObject.SetActive(false);
			break;
		case Classe.Warrior:
			charFace.sprite = warriorface; 
			attackSprite.sprite = espada1;
			skill1Sprite.gameObject.SetActive(true);
			skill2Slide.gameObject.SetActive(false);
			skill1Sprite.sprite = skillwarrior;
			break;
		case Classe.Templar:
			charFace.sprite = templarface; 
			attackSprite.sprite = espada2;
			skill1Sprite.gameObject.SetActive(true);
			skill2Slide.gameObject.SetActive(true);
			skill1Sprite.sprite = skillwarrior;
			skill2Sprite.sprite = escudo;
			skill2Slide.color = Recursos.Instancia.TemplarCol;
			break;
		case Classe.Sorcerer:
			charFace.sprite = sorcererface; 
			attackSprite.sprite = cajado1;
			skill1Sprite.gameObject.SetActive(true);
			skill2Slide.gameObject.SetActive(false);
			skill1Sprite.sprite = dragao;
			break;
		case Classe.Magician:
			charFace.sprite = magicianface; 
			attackSprite.sprite = cajado2;
			skill1Sprite.gameObject.SetActive(true);
			skill2Slide.gameObject.SetActive(true);
			skill1Sprite.sprite = dragao;
			skill2Sprite.sprite = dragao2;
			skill2Slide.color = Recursos.Instancia.MagicianCol;
			break;
        case Classe.Archer:
			charFace.sprite = archeryface; 
			attackSprite.sprite = arco1;
			skill1Sprite.gameObject.SetActive(true);
			skill2Slide.gameObject.SetActive(false);
			skill1Sprite.sprite = tirosArqueiro;
			break;
        case Classe.Crossbowman:
            charFace.sprite = crossbowmanface;
            attackSprite.sprite = arco2;
            skill1Sprite.gameObject.SetActive(true);
            skill2Slide.gameObject.SetActive(true);
            skill1Sprite.sprite = tirosArqueiro;
            skill2Sprite.sprite = chuva;
            skill2Slide.color = Recursos.Instancia.CrossbowmanCol;
            break;
        case Classe.Pirate:
            charFace.sprite = pirateface;
            attackSprite.sprite = cutelo1;
            skill1Sprite.gameObject.SetActive(true);
            skill2Slide.gameObject.SetActive(false);
            skill1Sprite.sprite = canhao;
            break;
        case Classe.PirateCaptain:
            charFace.sprite = pirateCaptainface;
            attackSprite.sprite = cutelo1;
            skill1Sprite.gameObject.SetActive(true);
            skill2Slide.gameObject.SetActive(true);
            skill1Sprite.sprite = canhao;
            skill2Sprite.sprite = pistola;
            skill2Slide.color = Recursos.Instancia.PirateCaptainCol;
            break;
        case Classe.Headsman:
            charFace.sprite = carrascoFace;
            attackSprite.sprite = bardiche;
            skill1Sprite.gameObject.SetActive(true);
            skill2Slide.gameObject.SetActive(false);
            skill1Sprite.sprite = guilhotina;
            break;
        case Classe.Blackguard:
            charFace.sprite = blackguardFace;
            attackSprite.sprite = bardiche;
            skill1Sprite.gameObject.SetActive(true);
            skill2Slide.gameObject.SetActive(true);
            skill1Sprite.sprite = guilhotina;
            skill2Sprite.sprite = guilhotinaGrande;
            skill2Slide.color = Recursos.Instancia.BlackguardCol;
            break;


        case Classe.Viking:
            charFace.sprite = vikingFace;
            attackSprite.sprite = axeButton;
            skill1Sprite.gameObject.SetActive(true);
            skill2Slide.gameObject.SetActive(false);
            skill1Sprite.sprite = axeSkill;
            break;
        case Classe.VikingKing:
            charFace.sprite = vikingKingFace;
            attackSprite.sprite = axeButton;
            skill1Sprite.gameObject.SetActive(true);
            skill2Slide.gameObject.SetActive(true);
            skill1Sprite.sprite = axeSkill;
            skill2Sprite.sprite = axeSkill2;
            skill2Slide.color = Recursos.Instancia.VikingKingCol;
            break;

		}
	}


}
