using UnityEngine;

public class StoreItemData
{
	/// <summary>
	/// Slot index equals the store item id, the index of the player's iapCounts. bundleName is the
	/// store product id; cost is the real-money price. 4, 5 and 9 are the one-time purchases that
	/// StoreItemDef.IsMaxed and StoreItemManager.AddOrUnlockItem know by id and bundle name.
	/// 12 + n doubles the perk points of a legend worth 3n to 3n + 2 points
	/// (PopupLegendComplete), so each gives the most of its range.
	/// </summary>
	public StoreItemDef[] storeItemData = new StoreItemDef[18];

	public StoreItemData()
	{
		// Gold
		storeItemData[0] = NewItem(0, "Pouch of Gold", "dq_gold1", 0.99f, StorePurchaseType.Gold, 5000, "icon_shop_gold01");
		storeItemData[1] = NewItem(1, "Bag of Gold", "dq_gold2", 2.99f, StorePurchaseType.Gold, 20000, "icon_shop_gold01");
		storeItemData[2] = NewItem(2, "Chest of Gold", "dq_gold3", 4.99f, StorePurchaseType.Gold, 40000, "icon_shop_gold02");
		storeItemData[3] = NewItem(3, "Vault of Gold", "dq_gold4", 9.99f, StorePurchaseType.Gold, 100000, "icon_shop_gold02");
		storeItemData[3].isBestValue = true;

		// Permanent boosts, each bought once and shown as a key item.
		storeItemData[4] = NewItem(4, "Remove Ads", "dq_adremove", 2.99f, StorePurchaseType.Permanents, 0, "keyItemIcon_5");
		storeItemData[4].desc = "No more ads between areas.";
		storeItemData[4].purchasedDesc = "Ads are gone for good!";
		storeItemData[4].purchaseLimit = 1;
		storeItemData[4].keyItemId = 5;
		storeItemData[5] = NewItem(5, "Double XP", "dq_doublexp", 3.99f, StorePurchaseType.Permanents, 0, "keyItemIcon_4");
		storeItemData[5].desc = "Earn double xp from everything.";
		storeItemData[5].purchasedDesc = "You now earn double xp!";
		storeItemData[5].purchaseLimit = 1;
		storeItemData[5].keyItemId = 4;

		// Pet orbs and tickets
		storeItemData[6] = NewItem(6, "Handful of Orbs", "dq_orbs1", 0.99f, StorePurchaseType.PetOrbs, 50, "icon_shop_orb01");
		storeItemData[7] = NewItem(7, "Sack of Orbs", "dq_orbs2", 2.99f, StorePurchaseType.PetOrbs, 200, "icon_shop_orb01");
		storeItemData[8] = NewItem(8, "Ticket Bundle", "dq_tickets1", 0.99f, StorePurchaseType.Tickets, 10, "icon_shop_ticket01");

		storeItemData[9] = NewItem(9, "Epic Coin Doubler", "dq_epiccoindouble", 4.99f, StorePurchaseType.Permanents, 0, "keyItemIcon_10");
		storeItemData[9].desc = "Earn double epic coins.";
		storeItemData[9].purchasedDesc = "You now earn double epic coins!";
		storeItemData[9].purchaseLimit = 1;
		storeItemData[9].keyItemId = 10;

		// Epic coins
		storeItemData[10] = NewItem(10, "Stack of Epic Coins", "dq_epic1", 1.99f, StorePurchaseType.EpicCoins, 100, "icon_shop_epic02");
		storeItemData[11] = NewItem(11, "Hoard of Epic Coins", "dq_epic2", 4.99f, StorePurchaseType.EpicCoins, 300, "icon_shop_epic02");
		storeItemData[11].isBestValue = true;

		// Perk point doublers for the legend popup.
		storeItemData[12] = NewItem(12, "Double Perk Points", "dq_perks0", 0.99f, StorePurchaseType.PerkPoints, 2, "icon_legend");
		storeItemData[13] = NewItem(13, "Double Perk Points", "dq_perks1", 0.99f, StorePurchaseType.PerkPoints, 5, "icon_legend");
		storeItemData[14] = NewItem(14, "Double Perk Points", "dq_perks2", 1.99f, StorePurchaseType.PerkPoints, 8, "icon_legend");
		storeItemData[15] = NewItem(15, "Double Perk Points", "dq_perks3", 1.99f, StorePurchaseType.PerkPoints, 11, "icon_legend");
		storeItemData[16] = NewItem(16, "Double Perk Points", "dq_perks4", 2.99f, StorePurchaseType.PerkPoints, 14, "icon_legend");
		storeItemData[17] = NewItem(17, "Double Perk Points", "dq_perks5", 2.99f, StorePurchaseType.PerkPoints, 17, "icon_legend");
	}

	/// <summary>
	/// "[value]" in the purchase response becomes the amount given, sale included.
	/// </summary>
	private static StoreItemDef NewItem(int id, string name, string bundleName, float cost, StorePurchaseType type, int value, string iconName)
	{
		StoreItemDef item = new StoreItemDef();
		item.id = id;
		item.name = name;
		item.desc = name;
		item.bundleName = bundleName;
		item.cost = cost;
		item.type = type;
		item.value = value;
		item.iconName = iconName;
		item.purchasedResponse = "You got [value]!";
		return item;
	}
}
