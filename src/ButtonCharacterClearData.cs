/*
 * Erases the current character's save data only after two confirmation popups in a row, each
 * callback opening the next, then returns to the main menu and closes the popup.
 */
using UnityEngine;

public class ButtonCharacterClearData : ButtonNGUI {
	
	
	public override void OnClick() {
		base.OnClick();
		Game.PopupM.CreateConfirmation(new object[]{"CONFIRM", "Are you sure you want to permanently erase this character?"}, false, new System.Action(SecondPopup), null, null);
	}
	
	void SecondPopup() {
		Game.PopupM.CreateConfirmation(new object[]{"CONFIRM", "You will lose everything, including gold. Are you sure??"}, false, new System.Action(ConfirmScript), null, null);
	}
		
	void ConfirmScript() {
		// Erases the slot at CurPlayerIndex, so the character to erase must already be the current
		// player.
		SaveDataManager.ErasePlayerData(Game.PlayerM.CurPlayerIndex);
		Game.UI.ShowPanel(UIManager.Panels.MainMenu, null);
		Game.PopupM.RemoveActivePopup(false);
	}
}
