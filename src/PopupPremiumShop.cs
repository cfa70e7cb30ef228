/*
 * Premium shop popup with three tabs, each filled from a list of store item ids in the server shop
 * settings. Init picks a tab: it drops the click shield, rebuilds the item list in a coroutine,
 * and updates the subtitle, sale banner, ad panel and tab highlight. Items call SetClickShield and
 * RefreshItems during a purchase, and Update lowers the shield after three seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PopupPremiumShop : NGUIPopup {
	UIWidget containerSale;
	UIWidget containerTabs;
	Transform containerItems;
	Transform clickShield;
	Transform containerWatchAd;
	UIScrollView scrollView;
	UIGrid grid;
	UILabel labelDesc;
	UILabel labelSaleTitle;
	UILabel labelSaleTime;
	UILabel labelSubtitle;
	ButtonNGUI[] tabButtons = new ButtonNGUI[3];

	List<CmpPremiumShopItem> cmpStoreItems;
	float clickShieldTimer;
	

	string[] tabNames = new string[] {"Gold Bundles","Orbs 'n Tickets","Permanent Boosts"};

	public override void Awake() {
		base.Awake();
		containerSale = transform.FindChild("containerSale").GetComponent<UIWidget>();
		containerTabs = transform.FindChild("containerTabs").GetComponent<UIWidget>();
		containerItems = transform.FindChild("containerItems");
		clickShield = transform.FindChild("containerClickShield");
		containerWatchAd = transform.FindChild("containerWatchAd");
		scrollView = containerItems.GetComponent<UIScrollView>();
		grid = scrollView.transform.FindChild("panelGrid").GetComponent<UIGrid>();
		labelDesc = transform.FindChild("labelDesc").GetComponent<UILabel>();
		labelSaleTitle = containerSale.transform.FindChild("labelTitle").GetComponent<UILabel>();
		labelSaleTime = containerSale.transform.FindChild("labelTimeLeft").GetComponent<UILabel>();
		labelSubtitle = transform.FindChild("labelSubtitle").GetComponent<UILabel>();
		for (int i = 0; i < this.tabButtons.Length; i++) {
			this.tabButtons[i] = containerTabs.transform.FindChild("buttonTab" + i.ToString()).GetComponent<ButtonNGUI>();
		}
		this.tabButtons[0].ClickCallback = SelectTab0;
		this.tabButtons[1].ClickCallback = SelectTab1;
		this.tabButtons[2].ClickCallback = SelectTab2;
	}

	void SelectTab0() {
		this.Init(0);
	}

	void SelectTab1() {
		this.Init(1);
	}

	void SelectTab2() {
		this.Init(2);
	}

	/// <summary>
	/// Valid tabs are 0 to 2; tabNames is indexed by tab, so any other value throws there.
	/// </summary>
	public void Init(int tab) {
		this.SetClickShield(false);
		switch (tab) {
		case 0:
			this.Populate(Game.Server.Settings.Shop.Tab0);
			break;
		case 1:
			this.Populate(Game.Server.Settings.Shop.Tab1);
			break;
		case 2:
			this.Populate(Game.Server.Settings.Shop.Tab2);
			break;
		}

		this.labelSubtitle.text = this.tabNames[tab];
		
		bool tIsSaleActive = Game.Server.IsSaleActive();
		string tText = "[F9E019FF]SALE![-] [value]% Bonus!";
		// The sale amount is a fraction, so 0.25 rounds to 25 and shows as 25% Bonus.
		tText = tText.Replace("[value]", Mathf.RoundToInt(Game.Server.Settings.CurrentSale.Amount * 100.0f).ToString());
		this.labelSaleTitle.text = tText;
		this.containerSale.gameObject.SetActive(tIsSaleActive);
		this.labelDesc.gameObject.SetActive(!tIsSaleActive);
		this.containerWatchAd.gameObject.SetActive(Game.Server.Settings.Misc.AdGoldWatch);
		for (int i = 0; i < this.tabButtons.Length; i++) {
			this.tabButtons[i].transform.FindChild("spriteOn").gameObject.SetActive(i == tab);
		}
		
		
	}

	void Update() {
		this.labelSaleTime.text = Game.StoreItemM.GetSaleTimeLeft();

		// The timer runs only while the shield is up; at three seconds it resets to zero and takes
		// the shield down.
		if (this.clickShield.gameObject.activeSelf && this.clickShieldTimer < 3) {
			this.clickShieldTimer += Time.deltaTime;
			if (this.clickShieldTimer >= 3) {
				this.clickShieldTimer = 0;
				this.SetClickShield(false);
			}
		}
	}

	/// <summary>
	/// Redraws the given tab after a one-second wait; the caller must start it as a coroutine.
	/// </summary>
	public IEnumerator DelayInit(int id) {
		yield return new WaitForSeconds(1.0f);
		Init(id);
	}
	
	public void Populate(int[] storeItemDefs) {
		StartCoroutine(PopulateCR(storeItemDefs));
	}

	IEnumerator PopulateCR(int[] storeItemDefs) {
		// Always removes index 0, counting up to the starting size, so the list empties as it
		// shrinks.
		if (this.cmpStoreItems != null) {
			int i = 0;
			int max = this.cmpStoreItems.Count;
			while (i < max) {
				Destroy(this.cmpStoreItems[0].gameObject);
				this.cmpStoreItems.RemoveAt(0);
				i++;
			}
			// Waits a frame because Destroy is deferred, so the removed children are gone before
			// the grid and scroll view reset.
			yield return new WaitForEndOfFrame();
			this.grid.repositionNow = true;
			this.grid.Reposition();
			this.scrollView.ResetPosition();
		}
		this.cmpStoreItems = new List<CmpPremiumShopItem>();
		
		for (int i = 0; i < storeItemDefs.Length; i++) {
			// Each id indexes the store item data table directly, and the prefab is loaded from
			// Resources once per item.
			StoreItemDef itemDef = Game.StoreItemM.storeItemData.storeItemData[storeItemDefs[i]];
			GameObject cmpIcon = NGUITools.AddChild(this.grid.transform.gameObject, Resources.Load("UI/Cmps/cmpPremiumShopItem") as GameObject);
			cmpStoreItems.Add(cmpIcon.GetComponent<CmpPremiumShopItem>());
			cmpStoreItems[i].Init(itemDef, this);
			grid.AddChild(cmpIcon.transform);
			grid.repositionNow = true;
			grid.Reposition();
		}
		yield return new WaitForEndOfFrame();
		this.grid.repositionNow = true;
		this.grid.Reposition();
		this.scrollView.ResetPosition();
	}

	/// <summary>
	/// Every call restarts the three-second timer and redraws every item.
	/// </summary>
	public void SetClickShield(bool turnOn) {
		this.clickShieldTimer = 0;
		this.clickShield.gameObject.SetActive(turnOn);
		this.RefreshItems();
	}

	public void RefreshItems() {
		// Reinitializes each entry from its own stored item, which picks up new prices, sale and
		// sold-out state.
		if (this.cmpStoreItems != null && this.cmpStoreItems.Count > 0) {
			for (int i = 0; i < this.cmpStoreItems.Count; i++) {
				this.cmpStoreItems[i].Init(this.cmpStoreItems[i].storeItem, this);
			}
		}
	}


	
}
