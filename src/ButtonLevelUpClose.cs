/*
 * Closes the level-up popup, first resuming the game clock that PopupLevelUp paused.
 */
using UnityEngine;

public class ButtonLevelUpClose : ButtonNGUI {

	public override void OnClick() {
		base.OnClick();
		Game.Clock.Resume();
		Game.PopupM.RemoveActivePopup(false);
	}
	
}
