/*
 * Debug button: adds 50 XP with the None pet id, then refreshes the pets tab.
 */
using UnityEngine;

public class testPets1 : ButtonNGUI {

	public override void OnClick()
	{
		base.OnClick();
		Game.PetM.AddXP(50, (int)E.Pets.None);
		GameObject.Find("cmpPets").GetComponent<CmpPets>().UpdateInfoSelected();
	}
}
