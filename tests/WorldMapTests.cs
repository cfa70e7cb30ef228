using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The world map.
/// </summary>
public static class MapKit
{
    /// <summary>Boots (the tutorial seen when run).</summary>
    public static PanelWorldMap Boot(bool run = false)
    {
        TestGame.Boot();
        Player.sawTutorial |= run;
        return Game.UI.panelWorldMap;
    }

    /// <summary>Opens the map as the host's panels do and lets the nodes start.</summary>
    public static void Show()
    {
        Game.UI.ShowPanel(UIManager.Panels.WorldMap);
        Step();
    }

    public static void Tap(int nodeId)
    {
        Click(Game.UI.panelWorldMap, "containerMap/PrefabMapNodes/node" + nodeId);
    }
}

public class WorldMapTests
{
    // The map shows its tip, each node's state, the completion, the currencies, no sale badge
    // with no sale on, the arrow at the furthest open node, and scrolls to the player's node; the
    // orb's popup tells the progress.
    [Fact]
    public void WorldMapShowsProgress()
    {
        MapKit.Boot();
        PlayerDef pd = Player;
        pd.MapInfo.SetNodeStatus(1, 1);
        pd.MapInfo.SetNodeStatus(2, 6);
        pd.MapInfo.curNode = 2;
        PM.IncreaseCurrency(E.Currency.Gold, 1234 - pd.CurrencyGold);
        ShowTab(E.PlayerTabs.Character);
        Click(null, "panelPlayer/buttonWorldMap"); // the player panel's map button
        Step();

        Assert.Equal("World Map", Title("Info"));
        Assert.Equal(1, pd.tipsSeen[(int)E.Tips.DuelSky]);
        Assert.Equal("28.6%", Find<UILabel>("panelWorldMap/containerFooter/labelComplete").text);
        Assert.Equal("1234", Find<UILabel>("panelWorldMap/cmpHeader/containerGold/labelGold").text);
        Assert.False(Active(null, "panelWorldMap/containerFooter/containerShop/spriteSale"));
        const string N = "panelWorldMap/containerMap/PrefabMapNodes/";
        Assert.Equal("nodeBattle_6", Find<UISprite>(N + "node2").spriteName);
        Assert.Equal(Color.white, Find<UISprite>(N + "node4").color);
        Assert.NotEqual(Color.white, Find<UISprite>(N + "node5").color);
        // Node 4 is the furthest open one along the path; the map sits at node 2.
        Assert.Equal(new Vector3(40, -370, 0), Find<TweenPosition>(N + "spriteArrow").from);
        Assert.Equal(200, Find<Transform>("panelWorldMap/containerMap").localPosition.y);

        Click(Game.UI.panelWorldMap, "containerFooter/spriteComplete/spriteGlass");
        Assert.Equal("Completion", Title("Confirmation"));
    }

    // A player with nothing done watches the map sweep from the last node down to the third
    // with the nodes locked; a map done to the last node shows the master orb and the 100% message.
    [Fact]
    public void FreshMapSweepsLockedAndFullMapCongratulates()
    {
        PanelWorldMap map = MapKit.Boot();
        MapKit.Show();

        Transform container = map.transform.Find("containerMap");
        Collider node0 = Find<Collider>("panelWorldMap/containerMap/PrefabMapNodes/node0");
        Assert.False(node0.enabled);
        Step(10);
        Assert.True(container.localPosition.y < 200);
        Assert.True(node0.enabled);

        for (int i = 0; i < Game.Data.mapNodeData.mapData.Length; i++)
        {
            Game.MapM.SetNodeStatus(i, 1);
        }
        map.UpdateContents();
        Assert.Equal("percentOrb_master", Find<UISprite>("panelWorldMap/containerFooter/spriteComplete").spriteName);
        Click(Game.UI.panelWorldMap, "containerFooter/spriteComplete/spriteGlass");
        Assert.Equal("Congrats!", Title("Confirmation"));
    }

    // A locked node tells what opens it; an open one becomes the player's node and opens its
    // type's popup.
    [Fact]
    public void TapNodeOpensItsPopupOrLockedText()
    {
        MapKit.Boot();
        MapKit.Show();
        MapKit.Tap(2);
        Assert.Equal("Read \"A Hero Sets Out\" first.", Text(Popup("Confirmation"), "containerBG/labelDesc"));
        Assert.Null(Popup("NodeBattle"));

        Game.MapM.SetNodeStatus(1, 1);
        MapKit.Tap(2);
        Assert.Equal(2, Player.MapInfo.CurNode);
        Assert.Equal("Goblin Hills", Text(Popup("NodeBattle"), "containerBG/labelArea"));
    }

    // Opening a story node marks it read, and closing it refreshes the map, which opens the
    // next node.
    [Fact]
    public void StoryNodeMarksReadAndClosingRefreshesMap()
    {
        MapKit.Boot();
        MapKit.Show();
        MapKit.Tap(1);
        GameObject story = Popup("NodeStory");
        Assert.Equal(Game.Data.mapNodeData.mapData[1].desc, Text(story, "containerBG/labelDesc"));
        Assert.Equal(1, Game.MapM.GetNodeStatus(1));
        Assert.Equal("0%", Find<UILabel>("panelWorldMap/containerFooter/labelComplete").text);

        Click(story, "buttonClose");
        Step();
        Assert.Null(Popup("NodeStory"));
        Assert.Equal("14.3%", Find<UILabel>("panelWorldMap/containerFooter/labelComplete").text);
        Assert.Equal(Color.white, Find<UISprite>("panelWorldMap/containerMap/PrefabMapNodes/node2").color);
    }

    // A battle node's popup locks mastery until the node is won, and its button starts the
    // node's run and closes the popup.
    [Fact]
    public void BattleNodeStartsItsRun()
    {
        MapKit.Boot(true);
        Game.MapM.SetNodeStatus(1, 1);
        MapKit.Show();
        MapKit.Tap(2);
        Transform bg = Popup("NodeBattle").transform.Find("containerBG");
        Assert.True(Active(bg, "buttonMaster/spriteFrame/spriteLocked"));
        Assert.False(Active(bg, "buttonNormal/spriteFrame/spriteLocked"));
        Assert.Equal(.25f, bg.Find("containerMastery").GetComponent<UIWidget>().alpha);

        Click(bg, "buttonNormal");
        Step();
        Assert.Same(Game.Data.gameModes.gameModeData[2], Game.ActiveGameMode);
        Assert.Same(Game.Data.mapNodeData.mapData[2], Game.ActiveMapNode);
        Assert.Equal(UIManager.Panels.HUD, Game.UI.curPanel);
        Assert.True(PM.isAlive);
        Assert.Null(Popup("NodeBattle"));
    }

    // The endless node keeps hero mode locked until its key item is owned; then the hero
    // tip shows once and the hero button starts the node's master mode.
    [Fact]
    public void EndlessNodeStartsHeroRunOnceUnlocked()
    {
        MapKit.Boot(true);
        MapKit.Show();
        MapKit.Tap(0);
        Transform hero = Popup("NodeEndless").transform.Find("containerBG/containerHeroMode");
        Assert.True(Active(hero, "containerLocked"));
        Assert.False(Active(hero, "containerActive"));
        Game.PopupM.RemoveActivePopup();

        Game.KeyItemM.AddKeyItemLevel(2, false);
        MapKit.Tap(0);
        hero = Popup("NodeEndless").transform.Find("containerBG/containerHeroMode");
        Assert.True(Active(hero, "containerActive"));
        Assert.Equal(Game.Data.tips.tipData[5].title, Title("Info"));
        Assert.Equal(1, Player.tipsSeen[5]);

        Click(hero, "containerActive/buttonHeromode");
        Step();
        Assert.Same(Game.Data.gameModes.gameModeData[1], Game.ActiveGameMode);
        Assert.Equal(E.GameModes.Hero, Game.ActiveGameMode.gameType);
    }

    // The merchant's yes opens the shop of the node's wares; buying gives the selected item
    // for its cost when the player can afford it, and asks for gold otherwise.
    [Fact]
    public void MerchantShopSellsNodeWares()
    {
        MapKit.Boot();
        Game.MapM.SetNodeStatus(1, 1);
        Game.MapM.SetNodeStatus(2, 1);
        MapKit.Show();
        MapKit.Tap(3);
        PopupNodeMerchant merchant = Popup("NodeMerchant").GetComponent<PopupNodeMerchant>();
        ButtonNGUI yes = merchant.transform.Find("containerBG/buttonYes").GetComponent<ButtonNGUI>();
        Assert.False(yes.gameObject.activeSelf);
        Do(merchant.TextComplete);
        Assert.True(yes.gameObject.activeSelf);
        Click(yes);
        Step();
        Assert.Null(Popup("NodeMerchant"));

        Transform shop = Popup("ItemShop").transform;
        Assert.Equal(3, shop.Find("containerItems/panelGrid").childCount);
        Click(shop.Find("containerItems/panelGrid").GetChild(2), "buttonSelect");
        UseItemDef elixir = Game.UseItemM.GetItemById((int)E.UseItemTypes.Elixir);
        Assert.Equal(elixir.name, Text(shop, "containerInfo/labelName"));

        PlayerDef pd = Player;
        int owned = pd.ownedUseItems[elixir.id];
        PM.DecreaseCurrency(E.Currency.Gold, pd.CurrencyGold);
        PM.IncreaseCurrency(E.Currency.Gold, elixir.cost - 1);
        ButtonBuyShopItem buy = shop.Find("containerInfo/buttonBuy").GetComponent<ButtonBuyShopItem>();
        Click(buy);
        Assert.Equal("Need Gold", Title("Confirmation"));
        Assert.Equal(owned, pd.ownedUseItems[elixir.id]);

        PM.IncreaseCurrency(E.Currency.Gold, 1);
        Click(buy);
        Assert.Equal(owned + 1, pd.ownedUseItems[elixir.id]);
        Assert.Equal(0, pd.CurrencyGold);
    }
}
