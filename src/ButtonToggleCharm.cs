/*
 * Toggles an unlocked charm between Bought and Complete status, then refreshes the popup's status
 * label.
 */
using UnityEngine;

public class ButtonToggleCharm : ButtonNGUI
{

	PetCharmDef petCharmDef;

	PopupPetCharm popup;

	public override void Awake()
	{
		base.Awake();
	}
	
	public override void OnClick()
	{
		base.OnClick();
		if(petCharmDef != null && petCharmDef.GetStatus() != (int)E.ItemStatus.Locked)
		{
			// Any unlocked status other than Bought, including Complete, switches to Bought.
			if(petCharmDef.GetStatus() == (int)E.ItemStatus.Bought)
			{
				petCharmDef.SetStatus((int)E.ItemStatus.Complete);
			}
			else
			{
				petCharmDef.SetStatus((int)E.ItemStatus.Bought);
			}
			popup.SetStatusLabel(petCharmDef);
			Game.SoundM.Play2DSound(E.SoundList.UIEquip, 1f);
		}
			
	}

	public void SetContent(PetCharmDef _petCharmDef, PopupPetCharm pop)
	{
		petCharmDef = _petCharmDef;
		popup = pop;
	}
}
