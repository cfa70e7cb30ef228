/*
 * Player panel with five tabs. Each tab is a CmpActiveTab paired with the ButtonPlayerTab at the
 * same index. Init opens the panel on the tab given by the context's "Tab" entry, or tab 0.
 * SetActiveTab shows that tab alone, hands it this panel, initialises it, then refreshes the
 * legendary notification and the key-item lock overlay. Start hides the panel after Awake has
 * wired the tabs.
 */
using UnityEngine;

public class PanelPlayer : Panel
{
	/// <summary>
	/// Index of the shown tab, read by UpdateTabButtons and CheckRequiresKeyItem.
	/// </summary>
	[HideInInspector]
	public int curTabIndex;
	bool isShowing;
	// panels
	UIWidget containerMain;
	UIWidget containerTabs;
	UIWidget containerActive;
	public UIPanel containerLocked;
	UISprite spriteLegendNotification;

	// scripts
	CmpHeader cmpHeader;

	// buttons
	public GameObject buttonPromo;
	
	// components
	public CmpActiveTab[] cmpActiveTabs = new CmpActiveTab[5];
	ButtonPlayerTab[] buttonPlayerTab = new ButtonPlayerTab[5];

	
	public override void Awake()
	{
		base.Awake();
		containerMain = transform.FindChild("containerMain").GetComponent<UIWidget>();
		containerTabs = containerMain.transform.FindChild("containerTabs").GetComponent<UIWidget>();
		containerActive = containerMain.transform.FindChild("containerActive").GetComponent<UIWidget>();
		containerLocked = containerTabs.transform.FindChild("containerLocked").GetComponent<UIPanel>();
	buttonPromo = containerTabs.transform.FindChild("buttonPromo").gameObject;
		

		// Slots are indexed by E.PlayerTabs and paired by index with buttonTab0-4.
		cmpActiveTabs[(int)E.PlayerTabs.Character] = containerActive.transform.FindChild("cmpPlayer").GetComponent<CmpCharacter>();
		cmpActiveTabs[(int)E.PlayerTabs.Inventory] = containerActive.transform.FindChild("cmpInventory").GetComponent<CmpInventory>();
		cmpActiveTabs[(int)E.PlayerTabs.Pets] = containerActive.transform.FindChild("cmpPets").GetComponent<CmpPets>();
		cmpActiveTabs[(int)E.PlayerTabs.Prestige] = containerActive.transform.FindChild("cmpPrestige").GetComponent<CmpPrestige>();
		cmpActiveTabs[(int)E.PlayerTabs.Relic] = containerActive.transform.FindChild("cmpRelics").GetComponent<CmpRelics>();

		for(int i = 0; i < cmpActiveTabs.Length; i++)
		{
			// All tabs start inactive until SetActiveTab picks one.
			cmpActiveTabs[i].gameObject.SetActive(false);
			buttonPlayerTab[i] = containerTabs.transform.FindChild("buttonTab" + i.ToString()).GetComponent<ButtonPlayerTab>();
			buttonPlayerTab[i].SetValues(this);
		}
		spriteLegendNotification = buttonPlayerTab[(int)E.PlayerTabs.Prestige].transform.FindChild("spritePoints").GetComponent<UISprite>();
		cmpHeader = transform.FindChild("cmpHeader").GetComponent<CmpHeader>();
	}
	
	void Start()
	{
		Hide();
		cmpHeader.SetContent(this);
	}
	
	public override void Init(Context ctx = null)
	{
		// A null context opens tab 0.
		int tabIndex = ctx != null ? (int)ctx["Tab"] : 0;
		isShowing = true;
		gameObject.SetActive(true);
		UpdateTabButtons();
		SetActiveTab(tabIndex);
		cmpHeader.UpdateHeader();
	}
	
	public override void Hide()
	{
		isShowing = false;
		gameObject.SetActive(false);
	}
	
	public void SetActiveTab(int index)
	{
		// Reopening the active tab skips the switch but still reruns SetContent and Init,
		// refreshing it.
		if (!cmpActiveTabs[index].isActiveAndEnabled)
		{
			curTabIndex = index;
			for (int i=0; i < cmpActiveTabs.Length; i++)
			{
				cmpActiveTabs[i].gameObject.SetActive(i == index);
				buttonPlayerTab[i].SetState(i == index);
			}
		}
		cmpActiveTabs[index].SetContent(this);
		cmpActiveTabs[index].Init();
		SetLegendaryMark();
		
		// Runs after curTabIndex is updated, so the overlay reflects the new tab.
		CheckRequiresKeyItem();
	}
	
	public void UpdateHeader()
	{
		cmpHeader.UpdateHeader();
		SetLegendaryMark();
	}
	
	public void UpdateTabButtons()
	{
		for (int i=0; i < cmpActiveTabs.Length; i++)
		{
			buttonPlayerTab[i].SetState(i == curTabIndex);
		}
	}

	public void CheckRequiresKeyItem ()
	{
		bool isLocked = false;
		int id = buttonPlayerTab[curTabIndex].requireKeyItem;
		// A negative requireKeyItem means no key item is needed, leaving the overlay hidden.
		if (id >= 0)
		{
			KeyItemDef key = Game.KeyItemM.GetKeyItemByID(id);
			isLocked = Game.KeyItemM.GetKeyItemStatus(id) == (int)E.ItemStatus.Locked;
			// The icon and text are filled even when the item is owned, but the overlay shows only
			// while the item is still Locked.
			containerLocked.transform.FindChild("spriteIcon").GetComponent<UISprite>().spriteName = "keyItemIcon_" + id.ToString();
			containerLocked.transform.FindChild("labelDesc").GetComponent<UILabel>().text = "You require the [00FF00]" + key.name + "[-] key item to unlock " + buttonPlayerTab[curTabIndex].desc + ".";
		}
		containerLocked.gameObject.SetActive(isLocked);
	}
	
	void SetLegendaryMark()
	{
		// The dot shows when GetPotentialPerkPoints is above zero.
		spriteLegendNotification.gameObject.SetActive(Game.PrestigeM.GetPotentialPerkPoints() > 0);
	}
}
