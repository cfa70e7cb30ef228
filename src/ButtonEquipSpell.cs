/*
 * Handles one equipped-spell slot; index is the slot number and contents holds the spell id shown
 * in it, with -1 meaning empty. A click compares the popup's selected spell with this slot. If
 * that spell already sits here, it is removed. If it is learned and equipped nowhere, it is placed
 * here; if it is not learned, a confirmation offers popup.Buy instead. SetContents redraws the
 * slot and needs a popup with a selectedSpell.
 */
using UnityEngine;

public class ButtonEquipSpell : ButtonNGUI
{
	[HideInInspector]
	public int contents = -1;
	UISprite buttonSprite, spriteSelect, spriteRemove;
	PopupSpells popup;
	public int index = 0;

	public override void Awake()
	{
		base.Awake();
		buttonSprite = GetComponent<UISprite>();
		spriteSelect = transform.FindChild("spriteSelect").GetComponent<UISprite>();
		spriteRemove = transform.FindChild("spriteRemove").GetComponent<UISprite>();
	}

	public override void OnClick()
	{
		base.OnClick();

		bool unEquip = false;

		if(popup != null && popup.selectedSpell.id >= 0)
		{
			//un-equip the spell
			if(popup.selectedSpell.id == Game.PlayerM.CurPlayer.curSpells[index])
			{
				SetContents(-1, popup);
				Game.SpellM.UnEquipSpell(index);
				unEquip = true;
			}

			//equip the spell
			if(!unEquip && Game.SpellM.IsSpellEquipped(popup.selectedSpell.id) == -1)
			{
				if (popup.selectedSpell.GetLevel() > 0)
				{
					// An equip replaces whatever spell the slot held before.
					if(contents == -1 || popup.selectedSpell.id != Game.PlayerM.CurPlayer.curSpells[index])
					{
						SetContents(popup.selectedSpell.id, popup);
						Game.SpellM.EquipSpell(popup.selectedSpell, index);
                        Game.SoundM.Play2DSound(E.SoundList.UIEquip, 1f, 1f);
                    }
				}
				else
				{
					Game.PopupM.CreateConfirmation(new object[] {"Confirm", "This spell isn't learned yet. Would you like to buy it?"}, false, popup.Buy);
				}
			}

			//select the currently equipped spell
			if(contents != -1 && Game.SpellM.GetSpellLevel(contents) > 0 && Game.SpellM.IsSpellEquipped(popup.selectedSpell.id) != -1 && popup.selectedSpell.id != contents)
				popup.SetSelectedIcon(contents);
			
			popup.SetEquippedIcons();
		}
	}

	public void SetContents(int id, PopupSpells pop)
	{
		contents = id;
		popup = pop;
		
		// The add marker and hover are offered only on empty slots that the SpellSlots attribute
		// unlocks. With SpellSlots 2, empty slots 0 and 1 qualify and slot 2 does not.
		spriteSelect.gameObject.SetActive(contents == -1 && index < Game.PlayerM.GetAttribValue(E.Attribs.SpellSlots, true, false));
		hasOver = contents == -1 && index < Game.PlayerM.GetAttribValue(E.Attribs.SpellSlots, true, false);
		
		if(contents == -1)
			SetButtonSprite("icon_add");
		else
			SetButtonSprite("spellIcon_" + id.ToString());
		
		// The remove marker shows when this slot holds the currently selected spell.
		spriteRemove.gameObject.SetActive(popup.selectedSpell.id == id);
	}
}
