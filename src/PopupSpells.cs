/*
 * Runs the spell shop popup: a grid of CmpShopSpellIcon entries, a CmpShopSpellInfo details panel
 * and a currency display. UpdateSpellInformation is the central refresh. It stores selectedSpell,
 * redraws the panel, which also redraws the buy and equip buttons, and moves the highlight. It
 * then updates the equipped markers, rebuilds the selected icon and switches the currency display
 * to that spell's currency. The buttons call back into this class to redraw after buying,
 * equipping or selecting.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupSpells : NGUIPopup
{
	UILabel labelGold;
	UISprite spriteGoldIcon;
	
	UIGrid grid;
	public List<GameObject> gridIcons = new List<GameObject>();
		
	CmpShopSpellInfo cmpShopSpellInfo;
	UIScrollView scrollView;

	/// <summary>
	/// selectedID is the position in gridIcons, while selectedSpell is the spell itself; the two
	/// can differ because Populate skips some spells.
	/// </summary>
	public int selectedID;
	public SpellDef selectedSpell;
	
	public override void Awake()
	{
		base.Awake();
		labelGold = transform.FindChild("spriteGold").transform.FindChild("labelGold").GetComponent<UILabel>();
		spriteGoldIcon = transform.FindChild("spriteGold").GetComponent<UISprite>();
		grid = transform.FindChild("containerGear").FindChild("panelGrid").GetComponent<UIGrid>();
		cmpShopSpellInfo = transform.FindChild("containerInfo").FindChild("cmpShopSpellInfo").GetComponent<CmpShopSpellInfo>();
		scrollView = transform.FindChild("containerGear").GetComponent<UIScrollView>();
	}

	// Use this for initialization
	public override void Start () {
		base.Start();
		Init();
	}

	public void Init()
	{
		labelGold.text = Game.PlayerM.CurPlayer.CurrencyGold.ToString();
		UpdateContents();

		grid.Reposition();
	}

	public void UpdateContents()
	{
		Populate(Game.SpellM.spellData.allSpells);
		
		SetSelectedIcon(0);
		cmpShopSpellInfo.gameObject.SetActive(true);
		// The spell with id 0 is selected on open.
		UpdateSpellInformation(Game.SpellM.GetSpellById(0));

		SetEquippedIcons();
	}
	
	public void UpdateSpellInformation(SpellDef spell)
	{
		selectedSpell = spell;
		cmpShopSpellInfo.SetContents(spell, this);
		
		// The highlight must move before UpdateSelected, which rebuilds the icon at selectedID.
		SetSelectedIcon(spell.id);
		SetEquippedIcons();
		UpdateSelected();

		int totalCoins = spell.costType == (int)E.CurrencyTypes.EpicCoins ? Game.PlayerM.CurPlayer.CurrencyEpicCoins : Game.PlayerM.CurPlayer.CurrencyGold;
		string costName = spell.costType == (int)E.CurrencyTypes.EpicCoins ? "icon_epicCoin" : "icon_coin";
		
		spriteGoldIcon.spriteName = costName;
		labelGold.text = totalCoins.ToString();	
	}

	/// <summary>
	/// Used as the buy callback of the equip slot's confirmation; it runs the same purchase as
	/// clicking the buy button.
	/// </summary>
	public void Buy()
	{
		cmpShopSpellInfo.buttonBuy.OnClick();	
	}

	void Populate(List<SpellDef> spells = null)
	{
		ClearList();
		
		if (spells != null)
		{
			for (int s = 0; s < spells.Count; s++)
			{
				// A spell marked hiddenUntilOwned gets an icon only once it is owned.
				if(spells[s].hiddenUntilOwned == false || (spells[s].hiddenUntilOwned && Game.PlayerM.CurPlayer.ownedSpells[s] > 0))
				{
					GameObject go = NGUITools.AddChild(grid.transform.gameObject, Resources.Load("UI/Cmps/cmpShopSpellIcon") as GameObject);
					go.GetComponent<CmpShopSpellIcon>().SetContents(spells[s], this.GetComponent<PopupSpells>());
					gridIcons.Add(go.gameObject);
				}
			}
		}
		grid.repositionNow = true;
		grid.Reposition();
		scrollView.ResetPosition();
	}

	public void UpdateSelected()
	{
		gridIcons[selectedID].GetComponent<CmpShopSpellIcon>().SetContents(selectedSpell, this.GetComponent<PopupSpells>());
	}
	/// <summary>
	/// When no icon matches the id, every icon is deselected and selectedID keeps its old value.
	/// </summary>
	public void SetSelectedIcon(int id)
	{
		for (int i = 0; i < gridIcons.Count; i++)
		{
			CmpShopSpellIcon cmpShopSpellIcon = gridIcons[i].GetComponent<CmpShopSpellIcon>();

			if (cmpShopSpellIcon.id == id)
			{
				cmpShopSpellIcon.SetSelect(true);
				selectedID = i;
			}
			else
			{
				cmpShopSpellIcon.SetSelect();
			}
		}
	}
	
	public void SetEquippedIcons()
	{
		for (int i = 0; i < gridIcons.Count; i++)
		{
			CmpShopSpellIcon cmpShopSpellIcon = gridIcons[i].GetComponent<CmpShopSpellIcon>();

			// IsSpellEquipped returns -1 for a spell that is not in any slot.
			cmpShopSpellIcon.SetEquipped(Game.SpellM.IsSpellEquipped(cmpShopSpellIcon.id) == -1 ? false : true);
		}
	}
	
	public void ClearList()
	{
		if (gridIcons.Count > 0)
		{
			for (int i = 0; i < gridIcons.Count; i++)
			{
				Destroy(gridIcons[i]);
			}
		}
		
		gridIcons = new List<GameObject>();
	}
}
