using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static TestGame;

/// <summary>
/// Premium purchases and ads: the store stand-in declines every purchase, so only the
/// purchase events these tests deliver themselves pay.
/// </summary>
public class PurchaseAdTests
{
    /// <summary>The event the store would deliver for a paid purchase of the bundle.</summary>
    static PurchaseEventArgs Paid(string bundle)
    {
        return new PurchaseEventArgs(new Product(new ProductDefinition(bundle, ProductType.Consumable), new ProductMetadata("")));
    }

    // Boots with the store ready (it answers a frame after Game.Start).
    static void BootWithStore()
    {
        Boot();
        Step();
    }

    static GameObject OpenShop(int tab)
    {
        ButtonGoPremiumShop button = new GameObject("buttonShop").AddComponent<ButtonGoPremiumShop>();
        button.tabIndex = tab;
        button.OnClick();
        Step(2);
        return Game.PopupM.GetActivePopup();
    }

    static CmpPremiumShopItem[] Rows(GameObject shop)
    {
        return shop.transform.Find("containerItems/panelGrid").GetComponentsInChildren<CmpPremiumShopItem>();
    }

    // The legend popup's buy button pings the server and asks the store for the doubler of the
    // points won; the store declines (error popup, no points); the paid purchase the test delivers adds them.
    [Fact]
    public void PurchasePerksAsksTheStoreAndOnlyAPaidPurchaseAddsThePoints()
    {
        BootWithStore();
        GameObject legend = Game.PopupM.SetActivePopup(E.PopupList.LegendComplete);
        legend.GetComponent<PopupLegendComplete>().SetContents(1, 4);
        Assert.True(Active(legend, "containerBG/containerSpecial"));
        int points = Player.LegendInfo.perkPoints;

        string log = Logged(() =>
        {
            legend.transform.Find("containerBG/containerSpecial/buttonYes").GetComponent<ButtonPurchasePerks>().OnClick();
            Step(3);
        });

        Assert.Contains("[Services] Buying dq_perks1", log);
        Assert.True(legend == null);
        Assert.Equal("Whoops!", Title("Confirmation"));
        Assert.Equal(points, Player.LegendInfo.perkPoints);

        Game.StoreItemM.HandlePurchaseSucceded(Paid("dq_perks1"));
        Assert.Equal(points + 5, Player.LegendInfo.perkPoints);
        Assert.Equal(1, Player.iapCounts[13]);
        Assert.Equal("You got 5!", Text(Game.PopupM.GetActivePopup(), "containerBG/labelDesc"));
    }

    // The shop button opens the premium shop on its tab: the server's tab ids become rows with
    // the store's price, the amount and the currency icon; the tab's marker is on.
    [Fact]
    public void GoPremiumShopOpensTheTabOfTheServersShopItems()
    {
        BootWithStore();
        GameObject shop = OpenShop(1);

        Assert.Equal("popupPremiumShop", shop.name);
        Assert.Equal("Orbs 'n Tickets", Text(shop, "labelSubtitle"));
        Assert.Equal(Game.Server.Settings.Shop.Tab1, Rows(shop).Select(row => row.storeItem.id).ToArray());
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => Active(shop, "containerTabs/buttonTab" + i + "/spriteOn")).ToArray());
        Assert.False(Active(shop, "containerSale"));
        Assert.True(Active(shop, "containerWatchAd"));
        GameObject row = Rows(shop)[0].gameObject;
        Assert.Equal("+50", Text(row, "labelAmount"));
        Assert.Equal("icon_petorb", row.transform.Find("labelAmount/spriteCurrencyIcon").GetComponent<UISprite>().spriteName);
        Assert.True(Active(row, "labelCost"));
        Assert.False(Active(row, "labelSoldOut"));
    }

    // The shop's rules: another tab replaces the rows; a running sale shows its banner and the sale
    // amounts; a one-time boost already bought shows sold out; the not-enough popups lead to the shop.
    [Fact]
    public void PremiumShopTabsSaleSoldOutAndNotEnoughPopups()
    {
        BootWithStore();
        SaveDataManager.SetKey(SaveDataManager.DataKey.purchaseRemovedAds, true);
        GameObject shop = OpenShop(0);
        Assert.Equal(Game.Server.Settings.Shop.Tab0, Rows(shop).Select(row => row.storeItem.id).ToArray());

        shop.transform.Find("containerTabs/buttonTab2").GetComponent<ButtonNGUI>().OnClick();
        Step(2);
        CmpPremiumShopItem[] rows = Rows(shop);
        Assert.Equal(Game.Server.Settings.Shop.Tab2, rows.Select(row => row.storeItem.id).ToArray());
        Assert.Equal("Permanent Boosts", Text(shop, "labelSubtitle"));
        Assert.True(Active(rows[0].gameObject, "labelSoldOut"));  // Remove Ads, bought
        Assert.False(Active(rows[0].gameObject, "labelCost"));
        Assert.False(Active(rows[1].gameObject, "labelSoldOut"));
        Assert.True(Active(rows[1].gameObject, "labelDesc"));  // boosts have no amount
        Assert.False(Active(rows[1].gameObject, "labelAmount"));

        Game.Server.Settings.Sales = new[] { new GameSale { Active = true, Amount = 0.5f, ItemIds = new[] { 0 }, TimeRemaining = TimeSpan.FromHours(1) } };
        Game.Server.Settings.ActiveSaleIndex = 0;
        shop.GetComponent<PopupPremiumShop>().Init(0);
        Step(2);
        Assert.True(Active(shop, "containerSale"));
        Assert.Equal("[F9E019FF]SALE![-] 50% Bonus!", Text(shop, "containerSale/labelTitle"));
        GameObject gold = Rows(shop)[0].gameObject;
        Assert.Equal("+7,500", Text(gold, "labelAmount"));
        Assert.Equal("[s]+5,000[/s]", Text(gold, "labelOld"));
        Assert.True(Active(gold, "containerSale"));
        Assert.Equal(string.Empty, Text(Rows(shop)[1].gameObject, "labelOld"));
        Game.PopupM.RemoveActivePopup();

        UIManager.ShowNotEnoughPetOrbPopup();
        Assert.Equal("Need Orbs", Title("Confirmation"));
        Confirm();
        Step(2);
        Assert.Equal("Orbs 'n Tickets", Text(Game.PopupM.GetActivePopup(), "labelSubtitle"));
    }

    // A shop row's buy button pings the server and asks the store for its bundle behind the
    // click shield; the store declines (HandlePurchaseFailed: error popup, nothing given); the shield
    // lifts by itself after three seconds. Restore asks the store and says so.
    [Fact]
    public void BuyingAShopItemIsDeclinedByTheStoreAndRestoreAsksTheStore()
    {
        BootWithStore();
        GameObject shop = OpenShop(0);
        int gold = Player.CurrencyGold;

        string log = Logged(() =>
        {
            Rows(shop)[1].transform.Find("buttonSelect").GetComponent<ButtonPremiumShopItem>().OnClick();
            Step(3);
        });

        Assert.Contains("[Services] Buying dq_gold2", log);
        Assert.True(Active(shop, "containerClickShield"));
        Assert.Equal("Whoops!", Title("Confirmation"));
        Assert.Equal(gold, Player.CurrencyGold);
        Assert.Equal(0, Player.iapCounts[1]);
        Step(200);
        Assert.False(Active(shop, "containerClickShield"));

        // A permanent boost is explained first; closing the explanation buys.
        shop.GetComponent<PopupPremiumShop>().Init(2);
        Step(2);
        Rows(shop)[1].transform.Find("buttonSelect").GetComponent<ButtonPremiumShopItem>().OnClick();
        GameObject info = Game.PopupM.GetActivePopup();
        Assert.Equal("Double XP", Text(info, "containerBG/labelTitle"));
        Assert.Equal("You now earn double xp!", Text(info, "containerBG/labelDesc"));
        log = Logged(() =>
        {
            Game.PopupM.RemoveActivePopup();
            Step(3);
        });
        Assert.Contains("[Services] Buying dq_doublexp", log);
        Assert.False(SaveDataManager.Settings.purchaseDoubleXP);

        ButtonRestorePurchases restore = new GameObject("buttonRestore").AddComponent<ButtonRestorePurchases>();
        Step();
        Assert.False(restore.gameObject.activeSelf);  // iOS only
        log = Logged(() =>
        {
            restore.OnClick();
            Step(2);
        });
        Assert.Equal("Restoring", Title("Confirmation"));
        Assert.Contains("Restore purchases finished: False", log);
        Assert.Equal(gold, Player.CurrencyGold);
    }

    // What a paid purchase gives (AddOrUnlockItem): the currency of its type, with the sale's bonus when
    // the item is on sale; one-time boosts set their saved flag; every purchase counts and is saved.
    [Fact]
    public void PaidPurchasesGiveTheirCurrencyWithSaleBonusOrUnlockABoost()
    {
        BootWithStore();
        Game.Server.Settings.Sales = new[] { new GameSale { Active = true, Amount = 0.5f, ItemIds = new[] { 0, 6 }, TimeRemaining = TimeSpan.FromHours(1) } };
        Game.Server.Settings.ActiveSaleIndex = 0;
        int gold = Player.CurrencyGold, orbs = Player.PetInfo.PetOrbs, tickets = Player.CurrencyChallengeTickets, epic = Player.CurrencyEpicCoins;

        Game.StoreItemM.HandlePurchaseSucceded(Paid("dq_gold1"));
        Assert.Equal("You got 7,500!", Text(Game.PopupM.GetActivePopup(), "containerBG/labelDesc"));
        foreach (string bundle in new[] { "dq_orbs1", "dq_tickets1", "dq_epic1", "dq_adremove", "dq_doublexp", "dq_epiccoindouble" })
        {
            Game.StoreItemM.HandlePurchaseSucceded(Paid(bundle));
        }

        Assert.Equal(gold + 7500, Player.CurrencyGold);
        Assert.Equal(orbs + 75, Player.PetInfo.PetOrbs);
        Assert.Equal(tickets + 10, Player.CurrencyChallengeTickets);
        Assert.Equal(epic + 100, Player.CurrencyEpicCoins);
        SettingsDef settings = SaveDataManager.LoadSettings();
        Assert.True(settings.purchaseRemovedAds && settings.purchaseDoubleXP && settings.purchaseEpicCoinDoubler);
        PlayerDef saved = SaveDataManager.LoadPlayerData().Players[PM.CurPlayerIndex];
        Assert.Equal(new[] { 1, 0, 0, 0, 1, 1, 1, 0, 1, 1, 1 }, saved.iapCounts.Take(11).ToArray());
        Assert.Equal(0.99f + 0.99f + 0.99f + 1.99f + 2.99f + 3.99f + 4.99f, saved.IAPTotal, 3);
    }

    // The game over's watch-ad button asks for a video ad; none is ever ready, so its reward
    // (an item and a popup) never comes and the button stays spent.
    [Fact]
    public void WatchAdForItemGivesNothingWhenNoAdIsReady()
    {
        BootWithStore();
        ButtonGetItem button = Game.UI.gameOver.GetComponentInChildren<ButtonGetItem>(true);
        int[] items = Player.ownedUseItems.ToArray();

        button.OnClick();
        Step(120);

        Assert.False(button.canClick);
        Assert.Equal(items, Player.ownedUseItems);
        Assert.Null(Game.PopupM.GetActivePopup());
        Assert.Equal("Failed!", Title("Confirmation")); // only Game.Start's sign-in notice
    }

    // The server's network priorities: a network that isn't ready is passed over for the first
    // fallback (Unity), so a video's callback never runs, no "no video" notice shows, and an
    // interstitial pays no gold (nobody is signed in).
    [Fact]
    public void AdsFallBackToUnityAndAreSkippedWhenNoneIsReady()
    {
        GameServerSettings settings = new GameServerSettings();
        settings.Platforms[0].Ads.Video = new List<E.AdNetworks> { E.AdNetworks.Chartboost };
        settings.Platforms[0].Ads.Inter = new List<E.AdNetworks> { E.AdNetworks.Admob, E.AdNetworks.Chartboost };
        Boot(() => WriteServer(DateTime.UtcNow, settings));
        Step();
        Assert.Equal(new List<E.AdNetworks> { E.AdNetworks.Chartboost }, Game.Ads.videoNetworks);
        int gold = Player.CurrencyGold;
        bool called = false;

        Assert.Equal(E.AdNetworks.Unity, Game.Ads.GetAdNetwork(AdType.Video));
        Assert.Equal(E.AdNetworks.Unity, Game.Ads.GetAdNetwork(AdType.Interstitial));
        Game.Ads.ShowVideoAd(false, () => called = true);
        Game.Ads.ShowInterstitial();
        Step(120);

        Assert.False(called);
        Assert.Equal("Failed!", Title("Confirmation")); // only Game.Start's sign-in notice
        Assert.Equal(gold, Player.CurrencyGold);
    }
}
