using UnityEngine;

public class ButtonShopGearClose : ButtonNGUI {
	public override void OnClick() {
		base.OnClick();

		// Update player data
		SaveDataManager.SavePlayerData();

		// Cache static attribs
		Game.PlayerM.CacheStaticAttribs();

		// Remove
		Game.PopupM.RemoveActivePopup();

		// Refresh player panel if active
		if(Game.UI.curPanel == UIManager.Panels.Player) {
			Game.UI.panelPlayer.Init();
		}
	}
}
