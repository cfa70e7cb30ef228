/*
 * Draws one spell icon in the PopupSpells grid, along with its lock, selection and equipped
 * markers and a level bar. SetContents fills the icon from a SpellDef, and it also binds the child
 * select button to the same spell and popup. The equipped marker is always cleared here and only
 * set later through SetEquipped, which the popup drives. SetLevel is reapplied on each SetSelect
 * call, so the bar follows the spell's current level.
 */
using UnityEngine;

public class CmpShopSpellIcon : MonoBehaviour
{
	[HideInInspector]
	public int id = -1;
  	UISprite spriteIcon, spriteLock, spriteSelected, buttonSelect, spriteEquipped, spriteMysteryLock;
    Transform containerLevel;
    UISprite spriteFill, spriteBarFillBG;
    GameObject spriteDivider;
    SpellDef spellDef;

    void Awake()
    {
        spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
        spriteLock = transform.FindChild("spriteLock").GetComponent<UISprite>();
        buttonSelect = transform.FindChild("buttonSelect").GetComponent<UISprite>();
        spriteSelected = transform.FindChild("spriteSelected").GetComponent<UISprite>();
        spriteEquipped = transform.FindChild("spriteEquipped").GetComponent<UISprite>();
		spriteMysteryLock = transform.FindChild("spriteMysteryLock").GetComponent<UISprite>();
        containerLevel = transform.FindChild("containerLevel");
        spriteBarFillBG = containerLevel.FindChild("spriteFillBG").GetComponent<UISprite>();
        spriteFill = spriteBarFillBG.transform.FindChild("spriteFill").GetComponent<UISprite>();
        spriteDivider = spriteBarFillBG.transform.FindChild("spriteDivider").gameObject;
    }

	public void SetContents(SpellDef spell, PopupSpells popup)
	{
        spellDef = spell;

        id = spell.id;
		spriteIcon.spriteName = "spellIcon_" + spell.id.ToString();
		// A maxed spell uses the "_gold" variant of its icon sprite.
		spriteIcon.spriteName = spell.GetLevel() == spell.GetMaxLevel() ? spriteIcon.spriteName + "_gold" : spriteIcon.spriteName;
        spriteLock.gameObject.SetActive(Game.PlayerM.CurPlayer.level < spell.reqLevel);
		spriteMysteryLock.gameObject.SetActive(false);
		
		// A spell still under a special unlock hides the level lock and shows the mystery lock
		// instead.
		if(spell.specialUnlockID != -1 && Game.PlayerM.GetSpecialLocked(spell.specialUnlockID))
		{
			spriteLock.gameObject.SetActive(false);
			spriteMysteryLock.gameObject.SetActive(Game.PlayerM.GetSpecialLocked(spell.specialUnlockID));
		}
		SetLevel();

        // Spells that Game.SpellM reports at level 0 are drawn greyed.
        spriteIcon.color = Game.SpellM.GetSpellLevel(spell.id) > 0 ? new Color(1f, 1f, 1f, 1f) : new Color(.65f, .65f, .65f, 1f);
        spriteEquipped.gameObject.SetActive(false);

        buttonSelect.GetComponent<ButtonSelectSpell>().SetSpell(spell, popup);
    }

    public void SetSelect(bool on = false)
    {
        spriteSelected.gameObject.SetActive(on);
		SetLevel();
    }

    public void SetEquipped(bool equipped = false)
    {
        spriteEquipped.gameObject.SetActive(equipped);
    }

    /// <summary>
    /// The fill is the level over the max level; for example, level 2 of 5 gives 0.4. Unlearned
    /// spells hide the bar, and nothing happens before a spell is set.
    /// </summary>
    void SetLevel()
    {
        if (spellDef != null)
        {
            if (spellDef.GetLevel() > 0)
            {
                containerLevel.gameObject.SetActive(true);
                spriteFill.fillAmount = (float)spellDef.GetLevel() / (float)spellDef.GetMaxLevel();
            }
            else
            {
                containerLevel.gameObject.SetActive(false);
            }
        }
    }
}
