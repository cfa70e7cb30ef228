/*
 * Charm slot button that opens the charm popup for its charm and the pet selected in the pets tab;
 * the popup's callback recolors the slot icon.
 */
using UnityEngine;

public class ButtonSelectCharm : ButtonNGUI
{
	[HideInInspector]
	public int petCharmID;
	
	CmpPets CmpPets;
	CmpPetCharmIcon cmpPetCharmIcon;
	PetCharmDef petCharmDef;
	
	public override void OnClick()
	{
		base.OnClick();
		if(petCharmDef != null && CmpPets.GetSelectedPet() != null)
		{
			Game.PopupM.SetActivePopup(E.PopupList.PetCharm, false, false, AcquireCallback).GetComponent<PopupPetCharm>().SetContent(petCharmDef, CmpPets.GetSelectedPet());
		}
	}

	void AcquireCallback()
	{
		cmpPetCharmIcon.SetColor();
	}
	
	public void SetContent(CmpPets cmp, int id, CmpPetCharmIcon cmpIcon)
	{
		CmpPets = cmp;
		petCharmID = id;
		cmpPetCharmIcon = cmpIcon;
		// The None id leaves petCharmDef null, which makes OnClick do nothing.
		if(id != (int)E.PetCharmID.None)
		{
			petCharmDef = Game.PetM.GetPetCharmByID(petCharmID);
		}
		else
		{
			petCharmDef = null;
		}
	}
}
