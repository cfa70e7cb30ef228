/*
 * Handles the outcome of in-app purchases made through Unity IAP, and reads the store catalogue
 * behind them. A store product is matched to a StoreItemDef by comparing its definition id with
 * bundleName. A success grants the item through AddOrUnlockItem, shows a completion popup and
 * reports analytics and server metrics. It then turns off the click shield on whichever shop popup
 * is open. Sale pricing comes from the server's current sale, and GetSaleAmount supplies both the
 * amount granted and the number shown to the player, so the two always agree.
 */
using System.Linq;

public class StoreItemManager
{
    public StoreItemData storeItemData = new StoreItemData();

    public void HandlePurchaseFailed(UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.PurchaseFailureReason failureReason)
    {
        // -1 is reported when the failed product id matches no catalogue entry, so the metric is
        // still sent.
        int storeIdAsInt = -1;
        StoreItemDef item = storeItemData.storeItemData.FirstOrDefault(x => x.bundleName == product.definition.id);
        if (item != null)
        {
            storeIdAsInt = item.id;
        }

        ServerManager.ReportMetric(E.MetricType.PurchaseFailed, storeIdAsInt);

        Game.PopupM.CreateConfirmation(new object[]
        {
            "Whoops!",
            "An error occured, please check your connection and try again"
        }, true);
    }

    public void HandlePurchaseSucceded(UnityEngine.Purchasing.PurchaseEventArgs args)
    {
        UnityEngine.Purchasing.Product p = args.purchasedProduct;
        string productId = p.definition.id;
        // The lookup is by bundleName, not by position, and a product whose id is not in the
        // catalogue leaves item null.
        StoreItemDef item = storeItemData.storeItemData.FirstOrDefault(x => x.bundleName == productId);

        UnityEngine.Debug.Log(string.Format("Player successfully purchased {0}.", productId));
        AddOrUnlockItem(item);

        string response = item.purchasedResponse;
        // The "[value]" placeholder in the response text is replaced with the same sale-adjusted
        // amount that AddOrUnlockItem granted, formatted with group separators, e.g. 1250 becomes
        // "1,250".
        response = response.Replace("[value]", GetSaleAmount(item.id).ToString("n0"));
        Game.PopupM.SetActivePopup(E.PopupList.PurchaseComplete).GetComponent<PopupInfo>().SetValues(
            "SUCCESS!",
            response,
            "popUp_chest"
        );


        UnityEngine.Analytics.Analytics.Transaction("Purchase - " + item.name, (decimal)item.cost, "CAD");
        // Metric reporting sits in a try, so a server error only logs and CloseShields still runs.
        try
        {
            ServerManager.ReportMetric(E.MetricType.StorePurchase, item.id);
            ServerManager.ReportPurchase(item.bundleName, item.cost);
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log("[ERROR] Failed to log purchase. Message: " + e.Message);
        }

        CloseShields();
    }

    /// <summary>
    /// Re-enables input on the active popup by turning its click shield off. That popup may be the
    /// premium shop or the legend complete popup, and each is touched only when its component is
    /// present.
    /// </summary>
    private void CloseShields()
    {
        UnityEngine.GameObject activePopup = Game.PopupM.GetActivePopup();
        PopupPremiumShop popupPremiumShop = activePopup.GetComponent<PopupPremiumShop>();
        if (popupPremiumShop != null)
        {
            popupPremiumShop.SetClickShield(false);
        }
        PopupLegendComplete popupLegendComplete = activePopup.GetComponent<PopupLegendComplete>();
        if (popupLegendComplete != null)
        {
            popupLegendComplete.ToggleClickShield(false);
        }
    }

    public int GetPurchaseCount(int id)
    {
        return Game.PlayerM.CurPlayer.iapCounts[id];
    }

    /// <summary>
    /// Indexes the list by id, so each entry's id must equal its position in storeItemData.
    /// </summary>
    public StoreItemDef GetDefById(int id)
    {
        return storeItemData.storeItemData[id];
    }

    public bool GetIsOnSale(int id)
    {
        // An item counts as on sale only while a sale is active and its id appears in the sale's
        // ItemIds.
        if (Game.Server.IsSaleActive())
        {
            GameSale sale = Game.Server.Settings.CurrentSale;
            int[] items = sale.ItemIds;
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public float GetSaleAmount(int storeID)
    {
        if (GetIsOnSale(storeID))
        {
            GameSale sale = Game.Server.Settings.CurrentSale;
            // The sale Amount is a fraction added on top of the base value, then rounded to a
            // whole number, e.g. value 1000 with Amount 0.25 gives 1000 + 250 = 1250.
            return UnityEngine.Mathf.RoundToInt(storeItemData.storeItemData[storeID].value + storeItemData.storeItemData[storeID].value * sale.Amount);
        }
        return storeItemData.storeItemData[storeID].value;
    }

    public string GetSaleTimeLeft()
    {
        if (Game.Server.IsSaleActive())
        {
            GameSale sale = Game.Server.Settings.CurrentSale;
            // The remaining seconds are reduced by the time since app start and shown as hours,
            // minutes and seconds, with hours not wrapping at a day, e.g. 90061 seconds gives
            // "25:01:01".
            System.TimeSpan t = System.TimeSpan.FromSeconds((float)sale.TimeRemaining.TotalSeconds - UnityEngine.Time.realtimeSinceStartup);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }
        return "-";
    }

    public void AddOrUnlockItem(StoreItemDef storeProduct)
    {
        // These bundle names set permanent save flags, and the item can still grant currency below
        // if it has a value.
        if (storeProduct.bundleName == "dq_adremove")
        {
            SaveDataManager.SetKey(SaveDataManager.DataKey.purchaseRemovedAds, true);
        }
        if (storeProduct.bundleName == "dq_doublexp")
        {
            SaveDataManager.SetKey(SaveDataManager.DataKey.purchaseDoubleXP, true);
        }
        if (storeProduct.bundleName == "dq_epiccoindouble")
        {
            SaveDataManager.SetKey(SaveDataManager.DataKey.purchaseEpicCoinDoubler, true);
        }
        // Currency is granted only when value is positive and the type matches, and always at the
        // sale-adjusted amount truncated to int.
        int value = (int)GetSaleAmount(storeProduct.id);
        if (storeProduct.value > 0 && storeProduct.type == StorePurchaseType.Gold)
        {
            Game.PlayerM.IncreaseCurrency(E.Currency.Gold, value);
        }
        if (storeProduct.value > 0 && storeProduct.type == StorePurchaseType.PetOrbs)
        {
            Game.PlayerM.IncreaseCurrency(E.Currency.Orbs, value);
        }
        if (storeProduct.value > 0 && storeProduct.type == StorePurchaseType.Tickets)
        {
            Game.PlayerM.IncreaseCurrency(E.Currency.Tickets, value);
        }
        if (storeProduct.value > 0 && storeProduct.type == StorePurchaseType.PerkPoints)
        {
            Game.PlayerM.IncreaseCurrency(E.Currency.Perks, value);
        }
        if (storeProduct.value > 0 && storeProduct.type == StorePurchaseType.EpicCoins)
        {
            Game.PlayerM.IncreaseCurrency(E.Currency.Epic, value);
        }
        // The spend total and the per-item count read by GetPurchaseCount are updated and saved
        // for every purchase, whatever its type.
        Game.PlayerM.CurPlayer.IAPTotal += storeProduct.cost;
        Game.PlayerM.CurPlayer.iapCounts[storeProduct.id] += 1;
        SaveDataManager.SavePlayerData(false);
    }
}
