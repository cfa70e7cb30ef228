/*
 * Buys one store item on click. Permanent boosts first show an info popup, and its callback runs
 * the purchase; other types buy at once. The purchase waits on a server ping. It then either asks
 * the store to buy the bundle and raises the owning shop popup's click shield, or reports a store
 * error and lowers the shield.
 */
using UnityEngine;

public class ButtonPremiumShopItem : ButtonNGUI {
	StoreItemDef storeItem;
	PopupPremiumShop popup;
	public override void OnClick() {
		base.OnClick();
		if (this.storeItem.type == StorePurchaseType.Permanents) {
			PopupInfo popup = Game.PopupM.SetActivePopup(E.PopupList.Info, false, false, null).GetComponent<PopupInfo>();
			popup.SetValues(this.storeItem.name, this.storeItem.purchasedDesc, this.storeItem.iconName, PurchaseCallback, false);
		} else {
			PurchaseCallback();
		}
		
	}

	public void Init(StoreItemDef _storeItem, PopupPremiumShop _popup) {
		this.storeItem = _storeItem;
		this.popup = _popup;
	}
	
	void PurchaseCallback() {
		ServerManager.PingTest(delegate() {
			if (UnityServices.CanPurchase()) {
				UnityServices.BuyProduct(this.storeItem.bundleName);
				PopupCheck(true);
			} else {
				Game.PopupM.CreateConfirmation(new object[] {"ERROR", "Couldn't connect to store"}, true, null, null, null);
				PopupCheck(false);
			}
		});
	}

	
	
	/// <summary>
	/// Skipped when Init was given no popup, so the button also works outside the premium shop.
	/// </summary>
	void PopupCheck(bool turnOn) {
		if (this.popup != null) {
			this.popup.SetClickShield(turnOn);
			this.popup.RefreshItems();
		}
	}

	
}
