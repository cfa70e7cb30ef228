/*
 * Manages key items, combining definitions in Game.Data.keyItems.keyItemData (indexed by id) with
 * per-player progress in CurPlayer.KeyItemInfo. That progress holds parallel lists keyItemLevels
 * and keyItems, the latter storing a status per id. Leveling charges currency, marks the item
 * Bought, increments its level, can show a one-time info popup with the clock paused, and saves.
 * Attribute and description queries read the stored statuses and values.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using Object = UnityEngine.Object;
using Enums = E;

public class KeyItemManager
{
    public KeyItemManager()
    {
    }

    /// <summary>
    /// Resets every level and status to 0 but keeps the list lengths; this method does not save.
    /// </summary>
    public void RemoveKeyItemLevels()
    {
        for (var i = 0; i < Game.PlayerM.CurPlayer.KeyItemInfo.keyItemLevels.Count; i++)
        {
            Game.PlayerM.CurPlayer.KeyItemInfo.keyItemLevels[i] = 0;
        }
        for (var i = 0; i < Game.PlayerM.CurPlayer.KeyItemInfo.keyItems.Count; i++)
        {
            Game.PlayerM.CurPlayer.KeyItemInfo.keyItems[i] = 0;
        }
    }

    public KeyItemDef GetKeyItemByID(int id)
    {
        // Ids outside the data array give null.
        if (id >= 0 && id < Game.Data.keyItems.keyItemData.Length)
        {
            return Game.Data.keyItems.keyItemData[id];
        }

        return null;
    }

    public void AddKeyItemLevel(int id, bool removeCurrency = true)
    {
        var keyItem = GetKeyItemByID(id);
        if (!keyItem.enabled) return;
        
        // Leveling stops at the last index of values; with 4 values the level can reach 3. The
        // save at the end runs even when nothing changed.
        if (keyItem.GetLevel() < keyItem.values.Length - 1)
        {
            // Cost is indexed by the level before the increment, so costLevels[0] pays for the
            // first level.
            if (removeCurrency && keyItem.GetLevel() >= 0 && !keyItem.GetIsMaxLevel())
            {
                if (keyItem.costType == (int) Enums.CurrencyTypes.EpicCoins)
                {
                    Game.PlayerM.DecreaseCurrency(Enums.Currency.Epic, keyItem.costLevels[keyItem.GetLevel()]);
                }
                else
                {
                    Game.PlayerM.DecreaseCurrency(Enums.Currency.Gold, keyItem.costLevels[keyItem.GetLevel()]);
                }
            }

            keyItem.SetStatus((int) Enums.ItemStatus.Bought);
            Game.PlayerM.CurPlayer.KeyItemInfo.keyItemLevels[id]++;
            
            // Checked after keyItemLevels[id] is incremented, so the tip belongs to reaching level
            // 1.
            if (keyItem.GetLevel() == 1 && keyItem.shouldShowTip)
            {
                // The clock stays paused until the popup invokes Callback, which resumes it.
                Game.Clock.Pause();
                var obj = Game.PopupM.SetActivePopup(Enums.PopupList.Info, false, false, Callback);
                var popupInfo = obj.GetComponent<PopupInfo>();
                var text = GetKeyItemDesc(id);
                var iconName = "keyItemIcon_" + keyItem.id;
                popupInfo.SetValues(keyItem.name + " Found!", text, iconName, null, false);
            }

            if (Game.UI.curPanel == UIManager.Panels.Player)
            {
                Game.UI.panelPlayer.UpdateTabButtons();
            }
        }

        SaveDataManager.SavePlayerData();
    }

    private void Callback()
    {
        Game.Clock.Resume();
    }


    public int[] GetKeyItemsCollected()
    {
        var count = 0;
        var total = 0;
        for (var i = 0; i < Game.Data.keyItems.keyItemData.Length; i++)
        {
            var keyItem = Game.Data.keyItems.keyItemData[i];
            if (keyItem.enabled)
            {
                total++;
                if (keyItem.GetStatus() != (int) Enums.ItemStatus.Locked)
                {
                    count++;
                }
            }
        }

        // Returns {collected, total} over enabled items only, where collected means any status
        // other than Locked.
        return new[] {count, total};
    }


    public float GetAttribValue(Enums.Attribs attrib)
    {
        var value = 0.0f;
        var keyItemsLength = Game.Data.keyItems.keyItemData.Length;
        for (var i = 0; i < keyItemsLength; i++)
        {
            var keyItem = Game.Data.keyItems.keyItemData[i];
            // Items with Bought status contribute their attribs entry at the enum's integer index;
            // enabled is not checked here.
            if (keyItem.attribs != null && keyItem.GetStatus() == (int) Enums.ItemStatus.Bought)
            {
                value += keyItem.attribs[(int) attrib];
            }
        }

        return value;
    }

    public float GetKeyItemValue(int id, bool returnMaxValue = false)
    {
        var keyItem = GetKeyItemByID(id);
        // returnMaxValue gives the last entry of values, the top level's value.
        return returnMaxValue ? keyItem.values[keyItem.values.Length - 1] : keyItem.GetValue();
    }

    public string GetKeyItemDesc(int id, bool isUpgradeDesc = false)
    {
        var keyItem = GetKeyItemByID(id);
        // Replaces the [value] placeholder with a colored number. Plain descriptions use the
        // current value, and upgrade text uses the next level's value: at level 1 with values
        // {5,10,15} it shows 15. At max level the upgrade text keeps its placeholder.
        var text = isUpgradeDesc ? keyItem.upgradeText : keyItem.desc;
        if (isUpgradeDesc)
        {
            if (keyItem.GetLevel() < keyItem.values.Length - 1)
                text = text.Replace("[value]", "[4CFF4C]" + keyItem.values[keyItem.GetLevel() + 1] +
                                               "[-]");
        }
        else
        {
            text = text.Replace("[value]", "[4CFF4C]" + keyItem.GetValue() + "[-]");
        }

        return text;
    }

    public int GetKeyItemLevel(int id)
    {
        // Reads the per-player lists directly by id, with no range check.
        return Game.PlayerM.CurPlayer.KeyItemInfo.keyItemLevels[id];
    }

    public int GetKeyItemStatus(int id)
    {
        return Game.PlayerM.CurPlayer.KeyItemInfo.keyItems[id];
    }

    public void SetKeyItemStatus(int id, int status)
    {
        Game.PlayerM.CurPlayer.KeyItemInfo.keyItems[id] = status;
    }
}
