/*
 * Answers gear catalog queries and manages the current player's equipment, ownership and legendary
 * upgrade levels. Catalog lookups scan gearData.gearData linearly. Equip, purchase and level
 * methods write to Game.PlayerM.CurPlayer's curGear (indexed by slot) and to ownedGear and
 * legendaryGearLevels (indexed by gear id). A non-accessory's slot is its gearType's integer
 * value, and accessories use slots 3 and 4. Stat totals add per-gear values, with legendary gear
 * scaled by the player's level for it.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.Assertions;
using Object = UnityEngine.Object;
using Enums = E;

public class GearManager
{
    /// <summary>
    /// Catalog of all gear definitions; every catalog lookup below iterates its gearData array.
    /// </summary>
    public GearData gearData = new GearData();

    /// <summary>
    /// Create a list of legendary gear.
    /// </summary>
    public List<GearDef> CreateLegendaryList()
    {
        var gearList = new List<GearDef>();
        for (var i = 0; i < gearData.gearData.Length; i++)
        {
            var gear = gearData.gearData[i];
            // Unlike CreateGearList, this keeps disabled entries; the only test is a positive
            // legendaryLevelCount.
            if (gear.legendaryLevelCount > 0)
            {
                gearList.Add(gear);
            }
        }

        return gearList;
    }

    /// <summary>
    /// A null filter accepts everything. An empty array matches nothing, because the flag starts
    /// false and the loop never sets it. Both filters must pass.
    /// </summary>
    public List<GearDef> CreateGearList(Enums.GearTypes[] _gearTypes = null, int[] _costTypes = null)
    {
        var gearList = new List<GearDef>();
        for (var i = 0; i < gearData.gearData.Length; i++)
        {
            var gear = gearData.gearData[i];
            if (!gear.enabled) continue;
            
            var isGearType = _gearTypes == null;
            if (_gearTypes != null)
            {
                for (var j = 0; j < _gearTypes.Length; j++)
                {
                    if (gear.gearType == _gearTypes[j])
                    {
                        isGearType = true;
                        break;
                    }
                }
            }

            var isCostType = _costTypes == null;
            if (_costTypes != null)
            {
                for (var j = 0; j < _costTypes.Length; j++)
                {
                    if (gear.costType == _costTypes[j])
                    {
                        isCostType = true;
                        break;
                    }
                }
            }

            if (isGearType && isCostType)
            {
                gearList.Add(gear);
            }
        }
        
        // OrderBy and ThenBy are stable, so items tied on all five keys keep their catalog order.
        gearList = gearList.OrderBy(o => o.gearType).ThenBy(o => o.reqLevel).ThenBy(o => o.cost).ThenBy(o => o.costType).ThenBy(o => o.reqLegendLevel).ToList(); //this orders so the first item in each category can be used as a preview

        return gearList;
    }

    /// <summary>
    /// Ids are matched by field, not used as array indexes. On no match it logs a warning and
    /// returns null.
    /// </summary>
    public GearDef GetGearByID(int id)
    {
        for (var i = 0; i < gearData.gearData.Length; i++)
        {
            if (gearData.gearData[i].id == id)
            {
                return gearData.gearData[i];
            }
        }

        Debug.LogWarning("That gear doesn't exist .. Id: " + id);

        return null;
    }

    /// <summary>
    /// At level 0 the item loses ownership instead of going negative. For example, level 1 becomes
    /// 0, and the next call at 0 clears ownedGear.
    /// </summary>
    public static void DowngradeLegendaryGear(int legendaryGearId)
    {
        var player = Game.PlayerM.CurPlayer;
        var upgradeLevel = player.legendaryGearLevels[legendaryGearId];
        if (upgradeLevel > 0)
        {
            upgradeLevel--;
            player.legendaryGearLevels[legendaryGearId] = upgradeLevel;
        }
        else
        {
            player.ownedGear[legendaryGearId] = false;
        }
    }

    /// <summary>
    /// Always marks the item owned, then raises its level by one up to a cap of 10; a level of 0
    /// becomes 1, and 10 stays 10.
    /// </summary>
    public static void UpgradeLegendaryGear(int legendaryGearId)
    {
        var player = Game.PlayerM.CurPlayer;
        player.ownedGear[legendaryGearId] = true;
        
        var upgradeLevel = player.legendaryGearLevels[legendaryGearId];
        if (upgradeLevel < 10)
        {
            upgradeLevel++;
            player.legendaryGearLevels[legendaryGearId] = upgradeLevel;
        }
    }
    
    /// <summary>
    /// Scales the base value by the player's level for this gear. Weapon Damage and Armor Defense
    /// add nextLevelIncrements[0] per level above 1, and Armor MaxHP adds nextLevelIncrements[1].
    /// Weapon AtkRate and Range and Armor MoveSpeedMax stay at base. Every other attribute,
    /// including all Accessory ones, becomes base / 10 * level. Example: Damage base 20, increment
    /// 5, level 3 gives 20 + 5*2 = 30; a base of 40 at level 3 gives 40/10*3 = 12.
    /// </summary>
    public static float GetLegendaryGearAttribValue(Enums.Attribs attrib, GearDef gear)
    {
        Assert.IsTrue(gear != null && gear.legendaryLevelCount > 0);

        var value = (float)gear.attribsD.ValueOrDefault(attrib);
        var level = Game.PlayerM.GetLegendaryGearLevel(gear.id);

        switch (gear.gearType)
        {
            case Enums.GearTypes.Weapon:
                if (attrib == Enums.Attribs.Damage)
                {
                    value += gear.nextLevelIncrements[0] * (level - 1);
                }
                else if (attrib != Enums.Attribs.AtkRate && attrib != Enums.Attribs.Range)
                {
                    value = value / 10 * level;
                }
                break;
            case Enums.GearTypes.Armor:
                if (attrib == Enums.Attribs.Defense)
                {
                    value += gear.nextLevelIncrements[0] * (level - 1);
                }
                else if (attrib == Enums.Attribs.MaxHP)
                {
                    value += gear.nextLevelIncrements[1] * (level - 1);
                }
                else if (attrib != Enums.Attribs.MoveSpeedMax)
                {
                    value = value / 10 * level;
                }
                break;
            case Enums.GearTypes.Accessory:
                value = value / 10 * level;
                break;
        }

        return value;
    }
    
    /// <summary>
    /// Sums one attribute over the slots, skipping empty ones. Legendary gear goes through level
    /// scaling, and other gear uses its stored value. An empty array gives 0.
    /// </summary>
    public float GetStatValue(Enums.Attribs attrib, GearDef[] gears)
    {
        float value = 0.0f;
        for (var i = 0; i < gears.Length; i++)
        {
            var gear = gears[i];
            if (gear == null) continue;
            
            var val = 0.0f;
            if (gear.legendaryLevelCount > 0)
            {
                val = GetLegendaryGearAttribValue(attrib, gear);
            }
            else
            {
                gear.TryGetValue(attrib, out val);
            }

            value += val;
        }

        return value;
    }

    /// <summary>
    /// Matches by id rather than by reference, so any GearDef with the same id counts as equipped.
    /// </summary>
    public bool IsGearEquipped(GearDef gear)
    {
        for (var i = 0; i < Game.PlayerM.CurPlayer.curGear.Length; i++)
        {
            if (Game.PlayerM.CurPlayer.curGear[i] != null && Game.PlayerM.CurPlayer.curGear[i].id == gear.id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Non-legendary gear is written straight into its slot, replacing whatever was there. For
    /// legendary gear, every change happens only inside the confirmation callback.
    /// </summary>
    public void EquipGear(GearDef gear)
    {
        if (gear.legendaryLevelCount > 0)
        {
            var text = string.Format(
                "You can only equip one legendary gear. Are you sure you want to equip the\n[FFC407]{0}[-]?",
                gear.name);

            PopupManager.ShowDungeonConfirmation(text, () =>
            {
                var player = Game.PlayerM.CurPlayer;
                var playerGear = player.curGear;
                // Clears only the first slot holding an equipped legendary item, so the new one
                // replaces it.
                for (int i = 0; i < playerGear.Length; i++)
                {
                    var equippedGear = playerGear[i];
                    if (equippedGear != null && equippedGear.legendaryLevelCount > 0 && equippedGear.GetIsEquipped())
                    {
                        playerGear[i] = null;
                        break;
                    }
                }

                const int baseSlot = 0;
                // When equipping into a slot other than 0 while slot 0 is empty, slot 0 is filled
                // with the gear whose id is 0.
                if ((int) gear.gearType != baseSlot && playerGear[baseSlot] == null)
                {
                    playerGear[baseSlot] = GetGearByID(0);
                }

                if (gear.gearType != Enums.GearTypes.Accessory)
                {
                    // The slot index is the gearType's integer value; accessories take whatever
                    // GetEmptyAccessorySlot returns.
                    playerGear[(int) gear.gearType] = gear;
                }
                else
                {
                    var index = GetEmptyAccessorySlot();
                    playerGear[index] = gear;
                }

                // Closes the confirmation, then refreshes a gear shop popup only if one exists in
                // the scene.
                Game.PopupM.RemoveActivePopup(false);

                var puShopGear = Object.FindObjectOfType<PopupShopGear>();
                if (puShopGear)
                {
                    puShopGear.SetEquippedIcon(gear.id);
                    puShopGear.HideEquipButton();
                }
            });
        }
        else
        {
            if (gear.gearType != Enums.GearTypes.Accessory)
            {
                Game.PlayerM.CurPlayer.curGear[(int) gear.gearType] = gear;
            }
            else
            {
                var index = GetEmptyAccessorySlot();
                Game.PlayerM.CurPlayer.curGear[index] = gear;
            }
        }
    }

    public void UnEquipGear(int slot)
    {
        Game.PlayerM.CurPlayer.curGear[slot] = null;
    }

    public GearDef[] GetEquippedGear()
    {
        return Game.PlayerM.CurPlayer.curGear;
    }

    public bool OwnsGear(int id)
    {
        return Game.PlayerM.CurPlayer.ownedGear[id];
    }

    /// <summary>
    /// With deductGold false the item is granted free: no metrics and no currency change, but
    /// ownership, achievement progress and the save still happen.
    /// </summary>
    public void BoughtGear(GearDef gear, bool deductGold = true)
    {
        if (deductGold)
        {
            // Any cost type other than Gold is reported as an epic purchase; likewise, any type
            // other than EpicCoins is charged in gold below.
            var metric = gear.costType == (int)E.CurrencyTypes.Gold ? Enums.MetricType.BoughtGearGold : Enums.MetricType.BoughtGearEpic;
            ServerManager.ReportMetric(metric, gear.cost);
            ServerManager.ReportMetric(Enums.MetricType.BoughtGearId, gear.id);

            if (gear.costType == (int)E.CurrencyTypes.EpicCoins)
            {
                Game.PlayerM.DecreaseCurrency(E.Currency.Epic, gear.cost);
                Game.AchievementM.UpdateProgress((int)E.AchievementType.GetEquipmentEpic, 1);
            }
            else
            {
                Game.PlayerM.DecreaseCurrency(E.Currency.Gold, gear.cost);
            }
        }

        if (gear.legendaryLevelCount > 0)
        {
            // Legendary purchases go through UpgradeLegendaryGear, so buying again raises the
            // level instead of only setting ownership.
            UpgradeLegendaryGear(gear.id);
        }
        else
        {
            Game.PlayerM.CurPlayer.ownedGear[gear.id] = true;
        }

        Game.AchievementM.UpdateProgress((int)E.AchievementType.EquipmentSets, 1);
        // Player data is saved after every purchase, free or paid.
        SaveDataManager.SavePlayerData();
    }
    
    public int GetEquippedGearSlot(GearDef gear)
    {
        for (int i = 0; i < Game.PlayerM.CurPlayer.curGear.Length; i++)
        {
            if (Game.PlayerM.CurPlayer.curGear[i] != null && Game.PlayerM.CurPlayer.curGear[i].id == gear.id)
            {
                return i;
            }
        }

        // -1 means the gear is in no slot.
        return -1;
    }
    
    public int GetEmptyAccessorySlot()
    {
        // Accessory slots are 3 and 4, since the loop stops before 5. When both are filled, slot 3
        // is returned and the caller overwrites it.
        const int first = 3;
        const int num = 5;
        for (var i = first; i < num; i++)
        {
            if (Game.PlayerM.CurPlayer.curGear[i] == null)
            {
                return i;
            }
        }
        return first;
    }
    
    public GearDef GetSpecialUnlock(int unlockId)
    {
        for (var i = 0; i < gearData.gearData.Length; i++)
        {
            // Returns the first gear whose specialUnlockID matches, or null if none does.
            if (gearData.gearData[i].specialUnlockID == unlockId)
            {
                return gearData.gearData[i];
            }
        }

        return null;
    }

    public Enums.GearSubType GetGearSubType( int slot )
    {
        // Expects an item in the slot; subType is read directly from the curGear entry.
        return GetEquippedGear()[slot].subType;
    }
}
