/*
 * Debug button: resets pet levels, then shows the player panel.
 */
using UnityEngine;

public class testPets : ButtonNGUI {

	public override void OnClick()
	{
		base.OnClick();
		Game.PetM.RemovePetLevels();
		Game.UI.ShowPanel(UIManager.Panels.Player);

	}
}
