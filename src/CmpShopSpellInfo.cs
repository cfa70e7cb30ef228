/*
 * Fills the details panel for the spell selected in PopupSpells: name, description, level, mana
 * cost and next-level text. Awake caches the buy button and the three equip-slot buttons, named
 * buttonSpell0 to buttonSpell2, and hides the slots' lock sprites. Each SetContents call also
 * refreshes the buy button and every slot from the player's curSpells. Because of this, one call
 * to this method redraws all of the panel's purchase and equip controls together.
 */
using UnityEngine;

public class CmpShopSpellInfo : MonoBehaviour
{
	UILabel labelName, labelDesc,labelLevel,labelButton, labelNext, labelNextTitle, labelManaCost;
	PopupSpells popup;
	[HideInInspector]
	public ButtonBuySpell buttonBuy;

	UISprite[] spriteEquippedSpells = new UISprite[3];
	ButtonEquipSpell[] buttonEquipSpells = new ButtonEquipSpell[3];

	void Awake()
	{
		labelName = transform.FindChild("labelName").GetComponent<UILabel>();
		labelDesc = transform.FindChild("labelDesc").GetComponent<UILabel>();
		labelLevel = transform.FindChild("labelLevel").GetComponent<UILabel>();
		labelButton = transform.FindChild("buttonBuy").FindChild("labelCost").GetComponent<UILabel>();
		labelNext = transform.FindChild("labelNext").GetComponent<UILabel>();
		labelNextTitle = transform.FindChild("labelNextTitle").GetComponent<UILabel>();
		labelManaCost = transform.FindChild("containerManaCost").FindChild("labelManaCost").GetComponent<UILabel>();
		
		for (int i = 0; i < spriteEquippedSpells.Length; i++)
		{
			// Each slot's sprite and ButtonEquipSpell come from the same child object.
			spriteEquippedSpells[i] = transform.FindChild("containerEquippedSpells").FindChild("buttonSpell" + i.ToString()).GetComponent<UISprite>();
			buttonEquipSpells[i] = transform.FindChild("containerEquippedSpells").FindChild("buttonSpell" + i.ToString()).GetComponent<ButtonEquipSpell>();
		}
		
		for (int i = 0; i < 3; i++)
		{
			buttonEquipSpells[i].transform.FindChild("spriteLock").gameObject.SetActive(false);
		}

		buttonBuy = transform.FindChild("buttonBuy").GetComponent<ButtonBuySpell>();
	}


	public void SetContents(SpellDef spell,PopupSpells pop)
	{
		popup = pop;
		
		labelName.text = spell.name;
		// The name is purple for spells bought with epic coins and yellow otherwise.
		labelName.color = spell.costType == (int)E.CurrencyTypes.EpicCoins ? Utils.HexToColor(GameDetails.UIColors[(int)E.UIColors.Purple]) : Utils.HexToColor(GameDetails.UIColors[(int)E.UIColors.Yellow]);
		// The colour is reset because the special-unlock branch below turns it red.
		labelDesc.color = Color.white;
		labelDesc.text = spell.desc;
		
		labelNext.text = spell.nextText;

		// The level is read directly from ownedSpells by spell id.
		int level = Game.PlayerM.CurPlayer.ownedSpells[spell.id];
		
		if(level > 0)
		{
			labelLevel.color = Color.white;
			labelLevel.text = "lv. " + level.ToString() + "/" + spell.GetMaxLevel().ToString();
			// At max level the text becomes an NGUI colour-tagged "Maxed" rather than a count such
			// as "lv. 2/5".
			labelLevel.text = (level == spell.GetMaxLevel() ? "[4CFF4C]Maxed" : labelLevel.text);
		}
		else
		{
			labelLevel.color = GameDetails.GetColor(E.Colors.DamageRed);
			// Unlearned spells show the required level while the player is below it, and "Not
			// Learned" otherwise.
			labelLevel.text = Game.PlayerM.CurPlayer.level < spell.reqLevel ? "Req Lv. " + spell.reqLevel.ToString() : "Not Learned";
		}
		
		labelManaCost.text = spell.magicCost.ToString();
		// The mana cost turns red when the player's MaxMana attribute is below it.
		labelManaCost.color = Game.PlayerM.GetAttribValue(E.Attribs.MaxMana, true, false) >= spell.magicCost ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);

		// The next-level text shows only for learned spells that are not yet maxed.
		labelNext.gameObject.SetActive(level > 0 && level != spell.GetMaxLevel());
		labelNextTitle.gameObject.SetActive(level > 0 && level != spell.GetMaxLevel());


		buttonBuy.SetContents(spell, popup);
		
		for(int i = 0; i < spriteEquippedSpells.Length; i++)
		{
			// Slot i always mirrors curSpells[i], so the equip buttons follow the player's data
			// and not the shown spell.
			int spellID = Game.PlayerM.CurPlayer.curSpells[i];
			buttonEquipSpells[i].SetContents(spellID, popup);
		}
		
		// This runs after buttonBuy.SetContents, so it overrides that method's visibility choice.
		// Specially locked spells hide the buy button and show the unlock description in red.
		if(spell.specialUnlockID != -1 && Game.PlayerM.GetSpecialLocked(spell.specialUnlockID))
		{
			buttonBuy.gameObject.SetActive(false);
			labelDesc.gameObject.SetActive(true);
			
			labelDesc.text = Game.Data.specialUnlocks.data[spell.specialUnlockID].unlockDesc;
			labelDesc.color = GameDetails.GetColor(E.Colors.DamageRed);
		}
	}
}
