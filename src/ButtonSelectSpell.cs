/*
 * A grid icon's select button; SetSpell binds the spell and popup, and a click shows that spell's
 * details in the popup.
 */
using UnityEngine;

public class ButtonSelectSpell : ButtonNGUI
{
	CmpShopSpellIcon cmpSpell;
	public SpellDef thisSpell;
	PopupSpells parentPopup;

	void Awake()
	{
		cmpSpell = transform.parent.GetComponent<CmpShopSpellIcon>();
	}

	void Start()
	{
		hasOver = false;
	}

	public override void OnClick()
	{
		base.OnClick();
		parentPopup.UpdateSpellInformation(thisSpell);
		
	}
	
	public void SetSpell(SpellDef spell, PopupSpells popup)
	{
		thisSpell = spell;
		parentPopup = popup;
	}
}
