/*
 * Restore-purchases button, visible only on iOS outside the HUD, that starts a restore and warns
 * it may take a few seconds.
 */
using UnityEngine;

public class ButtonRestorePurchases : ButtonNGUI {

	void Start() {
		gameObject.SetActive(Game.UI.curPanel != UIManager.Panels.HUD && GameDetails.isIOS());
	}

	public override void OnClick() {
		base.OnClick();
		UnityServices.RestoreProducts();
		Game.PopupM.CreateConfirmation(new object[]{"Restoring", "Attemping to retrieve previous purchases. It may take a few seconds."}, true, null, null, null);
	}
	
}
