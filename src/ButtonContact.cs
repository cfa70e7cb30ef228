/*
 * Opens the URL returned by GameDetails.GetTinyForums when clicked.
 */
using UnityEngine;

public class ButtonContact : ButtonNGUI {

	public override void OnClick() {
		base.OnClick();
		Application.OpenURL(GameDetails.GetTinyForums());
	}
}
