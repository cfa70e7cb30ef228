using UnityEngine;

public class ButtonOptionsOkay : ButtonNGUI {

	public override void OnClick() {
		base.OnClick();
		// Saves the settings and the player data (which holds the toggles), then applies the debug
		// toggle to the HUD if the HUD is showing.
		SaveDataManager.SaveSettings();
		SaveDataManager.SavePlayerData();
		Game.PopupM.RemoveActivePopup(false);
		
		if (Game.UI.curPanel == UIManager.Panels.HUD) {
			Game.UI.hud.SetDebugText(Game.PlayerM.GetSettingsValue(E.MoreOptions.ShowDebugInfo));
		}
	}
}
