/*
 * Pet icon button that tells the pets tab to select its pet; until SetContent gives a real id,
 * clicks do nothing, not even the base click.
 */
using UnityEngine;

public class ButtonSelectPet : ButtonNGUI
{

	CmpPets CmpPets;
	int petID = (int)E.Pets.None;

	public override void OnClick()
	{
		if(petID != (int)E.Pets.None)
		{
			base.OnClick();
			CmpPets.UpdateSelected(petID);
		}
	}

	public void SetContent(CmpPets cmp, int id)
	{
		CmpPets = cmp;
		petID = id;
	}
}
