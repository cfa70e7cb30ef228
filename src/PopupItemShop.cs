using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Merchant shop of a map node: a grid of CmpShopIcon cells for the node's wares, of any shop item
/// type, and a side panel with the selected item's details and its buy button (ButtonBuyShopItem).
/// </summary>
public class PopupItemShop : NGUIPopup
{
	private UIGrid grid;
	private UIScrollView scrollItems;

	private UILabel labelGold;
	private UISprite spriteGoldIcon;

	private UILabel labelName;
	private UILabel labelDesc;
	private UISprite spriteItemIcon;
	private ButtonBuyShopItem buttonBuy;

	/// <summary>
	/// Grid index of the selected item, not its id.
	/// </summary>
	public int SelectedID { get; private set; }

	private List<BaseItemDef> items = new List<BaseItemDef>();
	private List<CmpShopIcon> gridIcons = new List<CmpShopIcon>();

	public override void Awake()
	{
		base.Awake();

		scrollItems = transform.FindChild("containerItems").GetComponent<UIScrollView>();
		grid = scrollItems.transform.FindChild("panelGrid").GetComponent<UIGrid>();

		spriteGoldIcon = transform.FindChild("spriteGoldIcon").GetComponent<UISprite>();
		labelGold = spriteGoldIcon.transform.FindChild("labelGold").GetComponent<UILabel>();

		Transform containerInfo = transform.FindChild("containerInfo");
		labelName = containerInfo.FindChild("labelName").GetComponent<UILabel>();
		labelDesc = containerInfo.FindChild("labelDesc").GetComponent<UILabel>();
		spriteItemIcon = containerInfo.FindChild("spriteIcon").GetComponent<UISprite>();
		buttonBuy = containerInfo.FindChild("buttonBuy").GetComponent<ButtonBuyShopItem>();
	}

	/// <summary>
	/// shopInfo holds one list of item ids per E.ShopItemTypes value (MapNodeDef.mapShopInfo). The
	/// first item starts selected.
	/// </summary>
	public void Init(int[][] shopInfo)
	{
		items.Clear();
		for (int type = 0; type < shopInfo.Length; type++)
		{
			for (int i = 0; i < shopInfo[type].Length; i++)
			{
				items.Add(GetItemDef((E.ShopItemTypes)type, shopInfo[type][i]));
			}
		}

		Populate();
		SetSelected(0);
		UpdateInfo(0);
	}

	private void Populate()
	{
		for (int i = 0; i < items.Count; i++)
		{
			GameObject icon = NGUITools.AddChild(grid.transform.gameObject,
				Resources.Load("UI/Cmps/cmpShopIcon") as GameObject);

			CmpShopIcon cmpIcon = icon.GetComponent<CmpShopIcon>();
			cmpIcon.SetContents(items[i], i, this);
			gridIcons.Add(cmpIcon);
		}

		grid.repositionNow = true;
		grid.Reposition();
		scrollItems.ResetPosition();
	}

	public void SetSelected(int gridID)
	{
		SelectedID = gridID;
		for (int i = 0; i < gridIcons.Count; i++)
		{
			gridIcons[i].SetSelect(i == gridID);
		}
	}

	/// <summary>
	/// Shows the item at that grid index, and the player's gold or epic coins, whichever it costs.
	/// The icons are refreshed too, since a purchase may have maxed one.
	/// </summary>
	public void UpdateInfo(int gridID)
	{
		BaseItemDef itemDef = items[gridID];
		labelName.text = itemDef.name;
		labelDesc.text = itemDef.desc;
		spriteItemIcon.spriteName = GetIconName(itemDef);
		buttonBuy.Init(itemDef, this);

		bool epic = itemDef.costType == (int)E.CurrencyTypes.EpicCoins;
		spriteGoldIcon.spriteName = epic ? "icon_epicCoin" : "icon_coin";
		labelGold.text = epic ? Game.PlayerM.CurPlayer.CurrencyEpicCoins.ToString() : Game.PlayerM.CurPlayer.CurrencyGold.ToString();

		for (int i = 0; i < gridIcons.Count; i++)
		{
			gridIcons[i].UpdateState();
		}
	}

	/// <summary>
	/// Icon sprites are named by type and id, as elsewhere in the UI (e.g. "itemIcon_3").
	/// </summary>
	public static string GetIconName(BaseItemDef itemDef)
	{
		switch (itemDef.itemType)
		{
			case E.ShopItemTypes.Gear:
				return "gearIcon_" + itemDef.id;
			case E.ShopItemTypes.Spell:
				return "spellIcon_" + itemDef.id;
			case E.ShopItemTypes.KeyItem:
				return "keyItemIcon_" + itemDef.id;
			case E.ShopItemTypes.Pet:
				return "petIcon_" + itemDef.id;
			default:
				return "itemIcon_" + itemDef.id;
		}
	}

	private BaseItemDef GetItemDef(E.ShopItemTypes type, int id)
	{
		switch (type)
		{
			case E.ShopItemTypes.Gear:
				return Game.GearM.GetGearByID(id);
			case E.ShopItemTypes.Spell:
				return Game.SpellM.GetSpellById(id);
			case E.ShopItemTypes.KeyItem:
				return Game.KeyItemM.GetKeyItemByID(id);
			case E.ShopItemTypes.Pet:
				return Game.PetM.GetPetByID(id);
			default:
				return Game.UseItemM.GetItemById(id);
		}
	}
}
