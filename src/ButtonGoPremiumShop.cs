/*
 * Opens the premium shop popup on click and shows the tab set in tabIndex.
 */
using UnityEngine;

public class ButtonGoPremiumShop : ButtonNGUI {
	public int tabIndex;
	
	public override void OnClick() {
		base.OnClick();
		PopupPremiumShop popup = Game.PopupM.SetActivePopup(E.PopupList.PremiumShop, false, false, null).GetComponent<PopupPremiumShop>();
		popup.Init(this.tabIndex);
	}
}
