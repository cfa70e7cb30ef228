/*
 * Base for shop items, where itemType picks which manager answers the ownership, equip and max
 * queries. For pets, spells, items and key items the code casts this to the matching subclass, so
 * itemType must agree with the object's real type. GetIsMaxed and GetIsUnlocked together decide
 * CanBeBought, and GetCost reads level-based prices from the spell and pet subclasses.
 */
using UnityEngine;

[System.Serializable]
public class BaseItemDef{
	
	public int id;
	public string name;
	public string desc;
	public int cost;
	public int costType;
	public int sortVal;
	public int reqLevel;
	public int reqLegendLevel;
	public int specialUnlockID;
	
	public bool enabled;
	
	public E.ShopItemTypes itemType;
	
	public bool hiddenUntilOwned;
	public string unlockMessage;
	
	public BaseItemDef()
	{
		id = -1;
		name = "Name";
		desc = "Desc";
		reqLevel = -1;
		reqLegendLevel = -1;
		specialUnlockID = -1;
		enabled = true;
	}
	
	public bool GetIsOwned()
	{
		switch(itemType)
		{
		case E.ShopItemTypes.Gear:
			return Game.GearM.OwnsGear(id);
		case E.ShopItemTypes.Spell:
			return Game.SpellM.OwnsSpell(id);
		case E.ShopItemTypes.KeyItem:
			// A key item status above 0 counts as owned, while GetIsEquipped treats exactly 1 as
			// equipped.
			return Game.KeyItemM.GetKeyItemStatus(id) > 0;
		case E.ShopItemTypes.Pet:
			return (this as PetDef).GetLevel() > 0;
		}
		return false;
	}
	public bool GetIsEquipped()
	{
		switch(itemType)
		{
		case E.ShopItemTypes.Gear:
			return Game.GearM.IsGearEquipped(this as GearDef);
		case E.ShopItemTypes.Spell:
			return Game.SpellM.IsSpellEquipped(id) == 1;
		case E.ShopItemTypes.Item:
			return Game.UseItemM.IsItemEquipped(id) == 1;
		case E.ShopItemTypes.KeyItem:
			return Game.KeyItemM.GetKeyItemStatus(id) == 1;
		case E.ShopItemTypes.Pet:
			return Game.PlayerM.CurPlayer.PetInfo.CurPet == id;

		}
		return false;
	}
	
	
	public bool GetIsMaxed()
	{
		switch(itemType)
		{
		case E.ShopItemTypes.Gear:
			// Gear counts as maxed as soon as it is owned.
			return Game.GearM.OwnsGear(id);
		case E.ShopItemTypes.Spell:
			return (this as SpellDef).GetLevel() >= (this as SpellDef).GetMaxLevel();
		case E.ShopItemTypes.Item:
			return (this as UseItemDef).isMaxed();
		case E.ShopItemTypes.KeyItem:
			return (this as KeyItemDef).GetIsMaxLevel();
		case E.ShopItemTypes.Pet:
			return (this as PetDef).GetIsMaxLevel();
		}
		return false;
	}

    public bool GetIsUnlocked()
    {
        // Every test must pass: specialUnlockID is -1 or its flag is 1; the player level is at
        // least reqLevel; EpicCoins items need the EpicShop key item status to be 1; and the
        // legend level is at least reqLegendLevel unless that is -1. With the default reqLevel of
        // -1, the level test passes at any player level.
        if ((specialUnlockID == -1 || Game.PlayerM.CurPlayer.specialUnlocks[specialUnlockID] == 1) && reqLevel <= Game.PlayerM.CurPlayer.level && (costType != (int)E.CurrencyTypes.EpicCoins || (costType == (int)E.CurrencyTypes.EpicCoins && Game.KeyItemM.GetKeyItemStatus((int)E.KeyItems.EpicShop) == 1)) && (reqLegendLevel == -1 || (reqLegendLevel != -1 && Game.PlayerM.CurPlayer.LegendInfo.legendLevel >= reqLegendLevel)))
        {
            return true;
        }
        return false;
    }
	
	public bool CanBeBought()
	{
		// Pets can be bought only while at level 0, so later pet levels are not purchases through
		// this check.
		if(!GetIsMaxed() && GetIsUnlocked() && (itemType != E.ShopItemTypes.Pet || (itemType == E.ShopItemTypes.Pet && (this as PetDef).GetLevel() == 0)))
		{
			return true;
		}
		return false;
	}
	
	public int GetCost()
	{
		switch(itemType)
		{
		case E.ShopItemTypes.Spell:
			SpellDef sDef = this as SpellDef;
			// The price follows the current level, so a spell at level 2 costs costLevels[2].
			return sDef.costLevels[sDef.GetLevel()];
		case E.ShopItemTypes.Pet:
			PetDef pDef = this as PetDef;
			// A pet at level 0 costs the base cost, and at level 3 it costs upgradeCost[3].
			return pDef.GetLevel() == 0 ? cost : pDef.upgradeCost[pDef.GetLevel()];
		}
		return cost;
	}
}
