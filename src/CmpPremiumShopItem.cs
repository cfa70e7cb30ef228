/*
 * Draws one premium shop entry from a StoreItemDef and hands the same item and popup to its
 * purchase button. Awake finds the child widgets by name, so Init must come after it. Init can run
 * again at any time, as the shop popup does when it refreshes, and it redraws every widget from
 * the current sale and maxed state.
 */
using UnityEngine;

public class CmpPremiumShopItem : MonoBehaviour {
	[HideInInspector] public StoreItemDef storeItem;
	PopupPremiumShop popup;
	
	Transform containerSale;
	Transform containerBestValue;

	UILabel labelCost;
	UILabel labelAmount;
	UILabel labelAmountOld;
	UILabel labelSoldOut;
	UILabel labelDesc;
	UISprite spriteIcon;
	UISprite spriteCurrencyIcon;
	UISprite spriteShadow;
	ButtonPremiumShopItem button;
	void Awake() {
		containerSale = transform.FindChild("containerSale");
		containerBestValue = transform.FindChild("containerBestValue");
		labelCost = transform.FindChild("labelCost").GetComponent<UILabel>();
		labelAmount = transform.FindChild("labelAmount").GetComponent<UILabel>();
		labelAmountOld = transform.FindChild("labelOld").GetComponent<UILabel>();
		labelSoldOut = transform.FindChild("labelSoldOut").GetComponent<UILabel>();
		labelDesc = transform.FindChild("labelDesc").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		spriteCurrencyIcon = labelAmount.transform.FindChild("spriteCurrencyIcon").GetComponent<UISprite>();
		spriteShadow = transform.FindChild("spriteShadow").GetComponent<UISprite>();
		button = transform.FindChild("buttonSelect").GetComponent<ButtonPremiumShopItem>();
	}
	
	public void Init(StoreItemDef _storeItem, PopupPremiumShop _popup) {
		this.storeItem = _storeItem;
		this.popup = _popup;

		// Shows the store's localized price when purchases are possible, else a fixed fallback
		// string.
		if (UnityServices.CanPurchase()) {
			GameProduct iapItem = UnityServices.GetProduct(this.storeItem.bundleName);
			this.labelCost.text = iapItem.localizedPrice;
		} else {
			this.labelCost.text = "$N.CNT";
		}

		this.labelCost.gameObject.SetActive(!this.storeItem.IsMaxed);
		this.labelAmount.text = "+" + Game.StoreItemM.GetSaleAmount(this.storeItem.id).ToString("n0");
		// While the item is on sale, the old amount is shown struck through beside the sale
		// amount; otherwise the old label is emptied.
		this.labelAmountOld.text = Game.StoreItemM.GetIsOnSale(this.storeItem.id) ? "[s]+" + this.storeItem.value.ToString("n0") + "[/s]" : string.Empty;
		// Items with a positive value show an amount, and zero-value items show their description
		// instead.
		this.labelAmount.gameObject.SetActive(this.storeItem.value > 0);
		this.labelDesc.text = this.storeItem.desc;
		this.labelDesc.gameObject.SetActive(this.storeItem.value == 0);
		
		// Permanent boosts get a 64-pixel icon and no shadow; other types get 78 pixels.
		int tSize = this.storeItem.type == StorePurchaseType.Permanents ? 64 : 78;
		this.spriteIcon.SetDimensions(tSize,tSize);
		this.spriteIcon.spriteName = this.storeItem.iconName;
		// The shadow's height grows from 98 to 107 while the item is on sale.
		tSize = Game.StoreItemM.GetIsOnSale(this.storeItem.id) ? 107 : 98;
		this.spriteShadow.SetDimensions(98,tSize);
		this.spriteShadow.gameObject.SetActive(this.storeItem.type != StorePurchaseType.Permanents);
		this.containerSale.gameObject.SetActive(Game.StoreItemM.GetIsOnSale(this.storeItem.id) && !this.storeItem.IsMaxed);
		// The sale and best-value badges never show together: the sale badge wins, and a maxed
		// item hides the sale badge.
		this.containerBestValue.gameObject.SetActive(this.storeItem.isBestValue && !Game.StoreItemM.GetIsOnSale(this.storeItem.id));
		// Cleared first so that types outside the switch, such as permanent boosts, show no
		// currency icon.
		this.spriteCurrencyIcon.spriteName = string.Empty;
		switch (this.storeItem.type) {
			case StorePurchaseType.Gold:
				spriteCurrencyIcon.spriteName = "icon_coin";
				spriteCurrencyIcon.SetDimensions(72,112);
				break;
			case StorePurchaseType.PetOrbs:
				spriteCurrencyIcon.spriteName = "icon_petorb";
				spriteCurrencyIcon.SetDimensions(128,128);
				break;
			case StorePurchaseType.Tickets:
				spriteCurrencyIcon.spriteName = "icon_challengeTickets";
				spriteCurrencyIcon.SetDimensions(116,128);
				break;
			case StorePurchaseType.EpicCoins:
				spriteCurrencyIcon.spriteName = "icon_epicCoin";
				spriteCurrencyIcon.SetDimensions(72,112);
				break;
		}
		this.labelSoldOut.gameObject.SetActive(this.storeItem.IsMaxed);
		
		this.button.Init(this.storeItem, popup);
	}
}
