/*
 * Runs the dungeon hub shop popup: four items on sale, of which at most one can be bought, and
 * three refills for HP, MP and one equipped use item. Initialize caches widgets and wires the
 * click callbacks, and SetContent then binds a DailyDungeonShop and rebuilds the view from it. The
 * shop object keeps buyState and refillState, with -1 meaning nothing done yet, so reopening the
 * popup restores the locked buy button and refill row. Each refill button's callback captures the
 * amount and cost computed when its row was set up, and every purchase path ends by redrawing the
 * currency labels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopupDungeonShop : MonoBehaviour {
	const int kNumItems = 4;
	const int kNumRefills = 3;
	
	/// <summary>
	/// Epic coins charged per missing point of HP or MP.
	/// </summary>
	const int kCostPerHP = 1;
	const int kCostPerMP = 1;
	
	UILabel lblItemName;
	UILabel lblItemDesc;
	UILabel lblItemCost;
	UILabel lblGold, lblEpic;
	
	UISprite[] sprShopItemIcons;
	UISprite[] sprShopItemBorders;
	UISprite sprIcon;
	
	UILabel[] lblRefillCosts;
	UILabel[] lblRefillAmounts;
	UISprite[] sprUseItemCoins;
	UISprite[] sprUseItemLocks;
	UISprite sprUseItemIcon;
	
	GameObject btnBuyItem;
	/// <summary>
	/// Set once an item is bought; SetSelection then ignores clicks.
	/// </summary>
	bool buyLocked = false;
	
	/// <summary>
	/// -1 until the first selection, otherwise the highlighted shop slot.
	/// </summary>
	int currentItemIndex = -1;
	
	DailyDungeonShop shop;
	
	/// <summary>
	/// Border tints for unselected and selected ordinary slots.
	/// </summary>
	static Color kColorNotSelected = new Color(0.5f, 0.5f, 0.5f, 1);
	static Color kColorSelected = new Color(0f, 1.0f, 0f, 1);
	
	//--------------
	// Public
	//--------------
	public void Initialize() {
		Transform container = transform.FindChild("container");
		lblGold = container.GetChildLabel("labelGold");
		lblEpic = container.GetChildLabel("labelEpic");
		
		Transform parentShop = container.FindChild("parentShop");
		sprIcon = parentShop.GetChildSprite("spriteIcon");
		lblItemName = parentShop.GetChildLabel("labelItemName");
		lblItemDesc = parentShop.GetChildLabel("labelItemDesc");
		
		btnBuyItem = parentShop.FindGO("buttonBuy");
		btnBuyItem.GetComponent<ButtonNGUI>().ClickCallback = BuySelection;
		btnBuyItem.FindGO("spriteLock").SetActive(false);
		lblItemCost = btnBuyItem.GetChildLabel("labelGold");
		
		Transform parentItems = parentShop.FindChild("parentItems");
		sprShopItemIcons = new UISprite[kNumItems];
		sprShopItemBorders = new UISprite[kNumItems];
		for (int i = 0; i < kNumItems; i++) {
			Transform item = parentItems.FindChild("item" + i);
			sprShopItemIcons[i] = item.GetComponent<UISprite>();
			sprShopItemBorders[i] = item.GetChildSprite("spriteBorder");
			// A fresh copy per iteration, so each click lambda keeps its own slot instead of
			// sharing the loop variable.
			int index = i;
			ButtonNGUI btn = item.GetComponent<ButtonNGUI>();
			btn.ClickCallback = () => SetSelection(index);
		}
		
		Transform parentRefill = container.FindChild("parentRefill");
		lblRefillAmounts = new UILabel[kNumRefills];
		lblRefillCosts = new UILabel[kNumRefills];
		sprUseItemCoins = new UISprite[kNumRefills];
		sprUseItemLocks = new UISprite[kNumRefills];
		for (int i = 0; i < kNumRefills; i++) {
			Transform refill = parentRefill.FindChild("refill" + i);
			lblRefillAmounts[i] = refill.GetChildLabel("labelRefill");
			Transform btnRefill = refill.FindChild("buttonRefill");
			lblRefillCosts[i] = btnRefill.GetChildLabel("labelGold");
			sprUseItemCoins[i] = btnRefill.GetChildSprite("spriteCoin");
			sprUseItemLocks[i] = btnRefill.GetChildSprite("spriteLock");
			sprUseItemLocks[i].gameObject.SetActive(false);
			// Only the third refill row, for the use item, has an item icon.
			if (i == 2) {
				sprUseItemIcon = refill.GetChildSprite("spriteItem");
			}
		}
	}
	
	/// <summary>
	/// Scratch list of equipped use items that can still be refilled, cleared on each rebuild.
	/// </summary>
	private static List<int> nonCappedItems = new List<int>();
	
	/// <summary>
	/// Index 0 and 1 charge epic coins and add HP or MP. Index 2 charges the item's own currency
	/// and adds amountToFill to the owned count, so item must be given for it. A failed check opens
	/// the not-enough popup with UpdateCurrency as its callback, and a success locks the row.
	/// </summary>
	private void Refill(int index, float amountToFill, int cost, UseItemDef item = null) {
		
		ServerManager.ReportMetric(E.MetricType.HubShopRefill, cost);
		
		switch (index) {
			case 0: // stamina
			case 1: // magic
				if (!Game.PlayerM.HasCurrency(E.Currency.Epic, cost)) {
					UIManager.ShowNotEnoughEpicPopup(UpdateCurrency);
				} else {
					Game.PlayerM.DecreaseCurrency(E.Currency.Epic, cost);
					if (index == 0) {
						Game.PlayerM.IncrementStamina(amountToFill);
					} else {
						Game.PlayerM.IncrementMana(amountToFill);
					}
					lblRefillAmounts[index].text = "Your " + (index == 0 ? "hp" : "mp") + " is full!";
					SetRefillLock(index);
				}
				break;
			case 2: // item
				bool useGold = item.costType == (int) E.Currency.Gold;
				bool canAfford = Game.PlayerM.HasCurrency(useGold ? E.Currency.Gold : E.Currency.Epic, cost);
				if (!canAfford) {
					UIManager.ShowNotEnoughCurrencyPopup(useGold, UpdateCurrency);
				} else {
					Game.PlayerM.DecreaseCurrency(useGold ? E.Currency.Gold : E.Currency.Epic, cost);
					Game.PlayerM.CurPlayer.ownedUseItems[item.id] += (int) amountToFill;
					FilledItem(item);
				}
				break;
		}
		UpdateCurrency();
	}
	
	private void FilledItem(UseItemDef item) {
		lblRefillAmounts[2].text = "Item refilled!";
		SetRefillLock(2);
		// Stored on the shop so SetupRefill shows this row as already used when the popup is
		// rebuilt.
		shop.refillState = item.id;
	}
	
	private void UpdateCurrency() {
		PlayerDef player = Game.PlayerM.CurPlayer;
		lblGold.text = player.CurrencyGold.ToString();
		lblEpic.text = player.CurrencyEpicCoins.ToString();
	}
	
	/// <summary>
	/// Slot 3 is priced in epic coins and the rest in gold. Slots 0 and 1 are used on the spot with
	/// specialItemParameter 0, while other slots only record the item with parameter 1. buyState
	/// remembers the slot for later SetContent calls.
	/// </summary>
	private void BuySelection() {
		bool useGold = currentItemIndex != 3;
		int itemId = shop.itemIds[currentItemIndex];
		UseItemDef item = Game.UseItemM.GetItemById(itemId);
		bool canAfford = Game.PlayerM.HasCurrency(useGold ? E.Currency.Gold : E.Currency.Epic, item.cost);
		
		if (canAfford) {
			E.MetricType metric = useGold ? E.MetricType.BoughtHubItemGold : E.MetricType.BoughtHubItemEpic;
			
			ServerManager.ReportMetric(metric, item.cost);
			Game.PlayerM.DecreaseCurrency(useGold ? E.Currency.Gold : E.Currency.Epic, item.cost);
			Game.PlayerM.specialItemId = itemId;
			if (currentItemIndex != 0 && currentItemIndex != 1) {
				Game.PlayerM.specialItemParameter = 1;
			} else {
				Game.UseItemM.UseItem(itemId, false, false);
				Game.PlayerM.specialItemParameter = 0;
			}
			shop.buyState = currentItemIndex;
			BoughtItem(currentItemIndex);
		} else {
			UIManager.ShowNotEnoughCurrencyPopup(useGold, UpdateCurrency);
		}
		UpdateCurrency();
	}
	
	/// <summary>
	/// Locks the buy button by dimming it, swapping the price for a lock and disabling its
	/// collider, then blacks out every other slot's icon.
	/// </summary>
	private void BoughtItem(int index) {
		UISprite btnSprite = btnBuyItem.GetComponent<UISprite>();
		DQUtils.DimSprite(btnSprite);
		
		lblItemCost.gameObject.SetActive(false);
		btnBuyItem.FindGO("spriteGold").SetActive(false);
		btnBuyItem.FindGO("spriteLock").SetActive(true);
		
		btnBuyItem.GetComponent<BoxCollider>().enabled = false;
		buyLocked = true;
		
		for (int i = 0; i < kNumItems; i++) {
			if (i != index) {
				sprShopItemIcons[i].color = Color.black;
			}
		}
	}
	
	/// <summary>
	/// On the first call the -1 index is treated as slot 0, so the deselect step has a valid border
	/// to reset. Slot 3 uses a white frame while selected and gets its epic frame and a white tint
	/// back when left; other slots return to grey.
	/// </summary>
	private void SetSelection(int index) {
		if (index == currentItemIndex) {
			return;
		}
		
		if (buyLocked) {
			return;
		}
		
		if (currentItemIndex == -1) {
			currentItemIndex = 0;
		}
		
		bool newIsEpic = index == 3;
		bool curIsEpic = currentItemIndex == 3;
		
		SetCurrencySprite(btnBuyItem.GetComponentInChild<UISprite>("spriteGold"), !newIsEpic);
		
		if (newIsEpic) {
			sprShopItemBorders[index].spriteName = "dailyLogin_frame_White";
		}
		if (curIsEpic) {
			sprShopItemBorders[currentItemIndex].spriteName = "dungeonHub_Frame_Epic";
		}
		
		sprShopItemBorders[currentItemIndex].color = curIsEpic ? Color.white : kColorNotSelected;
		sprShopItemBorders[index].color = kColorSelected;
		
		currentItemIndex = index;
		
		// Looks up the item by indexing the data array with its id.
		UseItemDef[] useItemDefArray = Game.UseItemM.useItemData.useItemData;
		int itemId = shop.itemIds[index];
		UseItemDef use = useItemDefArray[itemId];
		
		lblItemName.text = use.name;
		lblItemDesc.text = use.desc;
		lblItemCost.text = use.cost.ToString();
		sprIcon.spriteName = "icon_smallOffhand";
		
	}
	
	private void SetCurrencySprite(UISprite sprite, bool gold) {
		sprite.spriteName = gold ? "icon_coin" : "icon_epicCoin";
	}
	
	public void SetContent(DailyDungeonShop shop) {
		this.shop = shop;
		
		int[] items = shop.itemIds;
		for (int i = 0; i < kNumItems; i++) {
			int itemId = items[i];
			sprShopItemIcons[i].spriteName = "itemIcon_" + itemId;
		}
		
		// A finished purchase is re-selected before BoughtItem because SetSelection returns early
		// once buyLocked is set.
		if (shop.buyState == -1) {
			SetSelection(0);
		} else {
			SetSelection(shop.buyState);
			BoughtItem(shop.buyState);
		}
		
		UpdateCurrency();
		
		SetupRefill(0);
		SetupRefill(1);
		SetupRefill(2);
	}
	
	/// <summary>
	/// Row 2 offers a refill of a random equipped, non-maxed use item, or replays the recorded
	/// refill when refillState is set. Rows 0 and 1 offer the missing HP or MP.
	/// </summary>
	private void SetupRefill(int refillIndex) {
		if (refillIndex == 2) { // useItem
			
			UseItemDef[] items = Game.UseItemM.useItemData.useItemData;
			
			if (shop.refillState == -1) {
				nonCappedItems.Clear();
				
				foreach (int itemId in Game.PlayerM.CurPlayer.curUseItems) {
					// -1 marks an empty equipment slot.
					if (itemId == -1) {
						continue;
					}
					
					UseItemDef item = items[itemId];
					if (!item.isMaxed()) {
						nonCappedItems.Add(itemId);
					}
				}
				
				if (nonCappedItems.Count == 0) {
					sprUseItemIcon.gameObject.SetActive(false);
					lblRefillCosts[2].transform.parent.gameObject.SetActive(false);
					lblRefillAmounts[2].text = "Your Items Are Full!";
				} else {
					sprUseItemIcon.gameObject.SetActive(true);
					
					PlayerDef player = Game.PlayerM.CurPlayer;
					int gold = player.CurrencyGold;
					int itemId = nonCappedItems[UnityEngine.Random.Range(0, nonCappedItems.Count)];
					UseItemDef itemToFill = items[itemId];
					
					float maxUseItemValue = Game.PlayerM.CurPlayer.staticAttribs[(int) E.Attribs.MaxUseItems];
					
					float valueToFillFloat = maxUseItemValue - itemToFill.GetQuantity();
					
					int cost = itemToFill.cost;
					// The missing amount is truncated to whole units before pricing.
					int totalCostNeeded = cost * (int) valueToFillFloat;
					
					int realFillAmount;
					int realCost;
					// This check uses the currency the item is priced in.
					int funds = itemToFill.costType == (int) E.Currency.Gold ? gold : player.CurrencyEpicCoins;
					// When the player cannot pay for the whole refill, it shrinks to what they can
					// afford: 3 missing at 40 each costs 120, so 100 funds buy 2 for 80.
					if (funds < totalCostNeeded) {
						realFillAmount = funds / itemToFill.cost;
						realCost = cost * realFillAmount;
					} else {
						realFillAmount = (int) valueToFillFloat;
						realCost = totalCostNeeded;
					}
					
					sprUseItemIcon.spriteName = "itemIcon_" + itemToFill.id;
					lblRefillAmounts[refillIndex].text = "Refill " + realFillAmount + "\n[FFC407]" + itemToFill.name + "[-]?";
					lblRefillCosts[refillIndex].text = realCost.ToString();
					
					ButtonNGUI btn = lblRefillCosts[refillIndex].transform.parent.GetComponent<ButtonNGUI>();
					btn.gameObject.SetActive(true);
					// The lambda captures this row's amount, cost and item, so a later click
					// charges these values even if funds have changed since.
					btn.ClickCallback = () => Refill(refillIndex, realFillAmount, realCost, itemToFill);
					
					SetCurrencySprite(sprUseItemCoins[refillIndex], itemToFill.costType == (int) E.Currency.Gold);
				}
			} else {
				UseItemDef itemUsed = items[shop.refillState];
				FilledItem(itemUsed);
				sprUseItemIcon.spriteName = "itemIcon_" + itemUsed.id;
				SetRefillLock(2);
			}
		} else {
			float maxVal, curVal;
			string color;
			E.Attribs attrib;
			string shorthand;
			int mult;
			
			if (refillIndex == 0) {
				attrib = E.Attribs.MaxHP;
				curVal = Game.PlayerM.GetStamina();
				shorthand = "HP";
				mult = kCostPerHP;
				color = "[4CFF4C]";
			} else {
				attrib = E.Attribs.MaxMana;
				curVal = Game.PlayerM.GetMagic();
				shorthand = "MP";
				mult = kCostPerMP;
				color = "[14A7FF]";
			}
			
			maxVal = Game.PlayerM.GetAttribValue(attrib, true, false);
			// The gap is rounded to whole points, so max 100 and current 62.4 offer 38. A zero gap
			// shows the row as full and locks it.
			int valueToFill = Mathf.RoundToInt(maxVal - curVal);
			if (valueToFill == 0) {
				lblRefillAmounts[refillIndex].text = "Your " + shorthand + " is full!";
				SetRefillLock(refillIndex);
			} else {
				lblRefillAmounts[refillIndex].text = string.Format("Refill {0} {1} {2}[-]?", color, valueToFill, shorthand);
				ButtonNGUI btn = lblRefillCosts[refillIndex].transform.parent.GetComponent<ButtonNGUI>();
				btn.gameObject.SetActive(true);
				int cost = valueToFill * mult;
				lblRefillCosts[refillIndex].text = cost.ToString();
				btn.ClickCallback = () => Refill(refillIndex, valueToFill, cost);
			}
		}
	}
	
	/// <summary>
	/// The lock sprite's parent is the refill button, so that button is dimmed and its collider
	/// disabled. The lock then replaces the coin and cost.
	/// </summary>
	private void SetRefillLock(int index) {
		UISprite btn = sprUseItemLocks[index].transform.parent.GetComponent<UISprite>();
		DQUtils.DimSprite(btn);
		btn.GetComponent<BoxCollider>().enabled = false;
		sprUseItemLocks[index].SetActive(true);
		sprUseItemCoins[index].SetActive(false);
		lblRefillCosts[index].SetActive(false);
	}
}
