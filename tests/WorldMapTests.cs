using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The world map (jobs 8-12): the map's nodes and the node popups' prefabs, in TestGame's table style.
/// </summary>
public static class MapKit
{
    const string P = "UI/Popups/|popup";
    static readonly string[] Popups =
    {
        P + "Info: PopupInfo", P + "Info/containerBG/{labelTitle,labelDesc}: UILabel", P + "Info/containerBG/spriteIcon: UISprite",
        P + "NodeStory: PopupNodeStory", P + "NodeStory/buttonClose: ButtonClose", P + "NodeStory/containerBG: UIWidget",
        P + "NodeStory/containerBG/labelDesc: UILabel", P + "NodeStory/containerBG/labelDesc/buttonText",
        P + "NodeBattle: PopupNodeBattle", P + "NodeBattle/buttonClose: ButtonClose", P + "NodeBattle/containerBG{,/containerMastery}: UIWidget",
        P + "NodeBattle/containerBG/{labelTitle,labelArea,labelDesc,containerMastery/label}: UILabel",
        P + "NodeBattle/containerBG/{spriteHeader,spriteArea,containerMastery/spriteFill,button{Normal,Master}/spriteFrame/spriteLocked}: UISprite",
        P + "NodeBattle/containerBG/buttonNormal: ButtonPopupNodeBattle", P + "NodeBattle/containerBG/buttonMaster: ButtonPopupNodeBattle(isMaster=True)",
        P + "NodeEndless: PopupNodeEndless", P + "NodeEndless/containerBG{,/containerClassic,/containerHeroMode}: UIWidget",
        P + "NodeEndless/containerBG/containerHeroMode/containerLocked", P + "NodeEndless/containerBG/buttonClose: ButtonClose",
        P + "NodeEndless/containerBG/containerClassic/buttonNormal: ButtonPopupNodeBattle",
        P + "NodeEndless/containerBG/containerHeroMode/containerActive/buttonHeromode: ButtonPopupNodeBattle(isMaster=True)",
        P + "NodeMerchant: PopupNodeMerchant", P + "NodeMerchant/buttonClose: ButtonClose", P + "NodeMerchant/containerBG: UIWidget",
        P + "NodeMerchant/containerBG/labelDesc: UILabel", P + "NodeMerchant/containerBG/labelDesc/buttonText", P + "NodeMerchant/containerBG/{buttonYes,buttonNo}: UISprite ButtonNGUI",
        P + "ItemShop: PopupItemShop", P + "ItemShop/containerItems: UIScrollView", P + "ItemShop/containerItems/panelGrid: UIGrid",
        P + "ItemShop/spriteGoldIcon: UISprite", P + "ItemShop/{spriteGoldIcon/labelGold,containerInfo/labelName,containerInfo/labelDesc}: UILabel",
        P + "ItemShop/containerInfo/{spriteIcon,buttonBuy,buttonBuy/spriteGoldIcon,buttonBuy/spriteFlash}: UISprite",
        P + "ItemShop/containerInfo/buttonBuy: ButtonBuyShopItem", P + "ItemShop/containerInfo/buttonBuy/{labelCost,labelEquip}: UILabel",
        "UI/Cmps/|cmpShopIcon: CmpShopIcon", "UI/Cmps/|cmpShopIcon/{spriteIcon,spriteSelected}: UISprite", "UI/Cmps/|cmpShopIcon/buttonSelect: ButtonSelectShopIcon",
    };

    /// <summary>
    /// Boots (with a run's prefabs when run) and adds the node popups. The test scene's map has no
    /// nodes, which PanelWorldMap.Start gathers, and no upgrade button, which UpdateContents looks up:
    /// they are attached (node i at (10i, -100i), down the map) and Start runs again.
    /// </summary>
    public static PanelWorldMap Boot(bool run = false)
    {
        TestGame.Boot(() =>
        {
            RunKit.Frames("Sprites/FX/fxCoinGold");
            RunKit.Frames("Sprites/weapon0");
        });
        RunKit.Place(Popups);
        if (run)
        {
            RunKit.Place(RunKit.Prefabs);
            RunKit.Attach(Game.UI.hud.transform, "buttonPet: UISprite ButtonHUDUsePet", "buttonPet/{spriteIcon,spriteCooldown,spriteFlash,spriteMudGoop,spriteFrozen}: UISprite");
            Game.UI.hud.Awake();
            Game.PlayerM.CurPlayer.sawTutorial = true;
        }

        PanelWorldMap map = Game.UI.panelWorldMap;
        // The scene's values for the intro sweep: a steady 100 a frame.
        map.maxSpeed = 100;
        map.animCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        Transform nodes = map.transform.Find("containerMap/PrefabMapNodes");
        for (int i = 0; i < Game.Data.mapNodeData.mapData.Length; i++)
        {
            RunKit.Attach(nodes, "node" + i + ": UISprite BoxCollider ButtonNode(nodeID=" + i + ")", "node" + i + "/labelStatus: UILabel");
            nodes.Find("node" + i).localPosition = new Vector3(10 * i, -100 * i, 0);
        }
        nodes.Find("spriteArrow").gameObject.AddComponent<TweenPosition>();
        RunKit.Attach(map.transform.Find("containerFooter/containerUpgrade"), "buttonUpgrade: UISprite ButtonNGUI");
        typeof(PanelWorldMap).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(map, null);
        return map;
    }

    /// <summary>Opens the map as the host's panels do and lets the nodes start.</summary>
    public static void Show()
    {
        Game.UI.ShowPanel(UIManager.Panels.WorldMap);
        TestGame.Step();
    }

    static readonly MethodInfo guard = typeof(TestGame).GetMethod("Guard", BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>
    /// Runs a host's call (a tap...) as TestGame runs a frame: an exception the engine stand-in
    /// caught and logged (in a coroutine the call started...) fails the test.
    /// </summary>
    public static void Do(System.Action call)
    {
        guard.Invoke(null, new object[] { call });
    }

    public static void Click(ButtonNGUI button)
    {
        Do(button.OnClick);
    }

    public static T Find<T>(string path) where T : Component
    {
        return Game.UI.uiCamera.transform.Find(path).GetComponent<T>();
    }

    public static void Tap(int nodeId)
    {
        Click(Find<ButtonNode>("panelWorldMap/containerMap/PrefabMapNodes/node" + nodeId));
    }

    /// <summary>The popup of that E.PopupList name opened last, or null.</summary>
    public static GameObject Popup(string name)
    {
        GameObject last = null;
        foreach (Transform t in Game.UI.uiCamera.transform)
        {
            last = t.name == "popup" + name ? t.gameObject : last;
        }
        return last;
    }

    public static string Title(string popup)
    {
        return Popup(popup).transform.Find("containerBG/labelTitle").GetComponent<UILabel>().text;
    }
}

public class WorldMapTests
{
    // Job 8: the map shows its tip, each node's state, the completion, the currencies and the arrow
    // at the furthest open node, and scrolls to the player's node; the orb's popup tells the progress.
    [Fact]
    public void WorldMapShowsProgress()
    {
        MapKit.Boot();
        PlayerDef pd = Game.PlayerM.CurPlayer;
        pd.MapInfo.SetNodeStatus(1, 1);
        pd.MapInfo.SetNodeStatus(2, 6);
        pd.MapInfo.curNode = 2;
        Game.PlayerM.IncreaseCurrency(E.Currency.Gold, 1234 - pd.CurrencyGold);
        MapKit.Show();

        Assert.Equal("World Map", MapKit.Title("Info"));
        Assert.Equal(1, pd.tipsSeen[(int)E.Tips.DuelSky]);
        Assert.Equal("28.6%", MapKit.Find<UILabel>("panelWorldMap/containerFooter/labelComplete").text);
        Assert.Equal("1234", MapKit.Find<UILabel>("panelWorldMap/cmpHeader/containerGold/labelGold").text);
        const string N = "panelWorldMap/containerMap/PrefabMapNodes/";
        Assert.Equal("nodeBattle_6", MapKit.Find<UISprite>(N + "node2").spriteName);
        Assert.Equal(Color.white, MapKit.Find<UISprite>(N + "node4").color);
        Assert.NotEqual(Color.white, MapKit.Find<UISprite>(N + "node5").color);
        // Node 4 is the furthest open one along the path; the map sits at node 2.
        Assert.Equal(new Vector3(40, -370, 0), MapKit.Find<TweenPosition>(N + "spriteArrow").from);
        Assert.Equal(200, MapKit.Find<Transform>("panelWorldMap/containerMap").localPosition.y);

        MapKit.Click(MapKit.Find<ButtonNGUI>("panelWorldMap/containerFooter/spriteComplete/spriteGlass"));
        Assert.Equal("Completion", MapKit.Title("Confirmation"));
    }

    // Job 8: a player with nothing done watches the map sweep from the last node down to the third
    // with the nodes locked; a map done to the last node shows the master orb and the 100% message.
    [Fact]
    public void FreshMapSweepsLockedAndFullMapCongratulates()
    {
        PanelWorldMap map = MapKit.Boot();
        MapKit.Show();

        Transform container = map.transform.Find("containerMap");
        Collider node0 = MapKit.Find<Collider>("panelWorldMap/containerMap/PrefabMapNodes/node0");
        Assert.False(node0.enabled);
        TestGame.Step(10);
        Assert.True(container.localPosition.y < 200);
        Assert.True(node0.enabled);

        for (int i = 0; i < Game.Data.mapNodeData.mapData.Length; i++)
        {
            Game.MapM.SetNodeStatus(i, 1);
        }
        map.UpdateContents();
        Assert.Equal("percentOrb_master", MapKit.Find<UISprite>("panelWorldMap/containerFooter/spriteComplete").spriteName);
        MapKit.Click(MapKit.Find<ButtonNGUI>("panelWorldMap/containerFooter/spriteComplete/spriteGlass"));
        Assert.Equal("Congrats!", MapKit.Title("Confirmation"));
    }

    // Job 9: a locked node tells what opens it; an open one becomes the player's node and opens its
    // type's popup.
    [Fact]
    public void TapNodeOpensItsPopupOrLockedText()
    {
        MapKit.Boot();
        MapKit.Show();
        MapKit.Tap(2);
        Assert.Equal("Read \"A Hero Sets Out\" first.", MapKit.Popup("Confirmation").transform.Find("containerBG/labelDesc").GetComponent<UILabel>().text);
        Assert.Null(MapKit.Popup("NodeBattle"));

        Game.MapM.SetNodeStatus(1, 1);
        MapKit.Tap(2);
        Assert.Equal(2, Game.PlayerM.CurPlayer.MapInfo.CurNode);
        Assert.Equal("Goblin Hills", MapKit.Popup("NodeBattle").transform.Find("containerBG/labelArea").GetComponent<UILabel>().text);
    }

    // Job 11: opening a story node marks it read, and closing it refreshes the map, which opens the
    // next node.
    [Fact]
    public void StoryNodeMarksReadAndClosingRefreshesMap()
    {
        MapKit.Boot();
        MapKit.Show();
        MapKit.Tap(1);
        GameObject story = MapKit.Popup("NodeStory");
        Assert.Equal(Game.Data.mapNodeData.mapData[1].desc, story.transform.Find("containerBG/labelDesc").GetComponent<UILabel>().text);
        Assert.Equal(1, Game.MapM.GetNodeStatus(1));
        Assert.Equal("0%", MapKit.Find<UILabel>("panelWorldMap/containerFooter/labelComplete").text);

        MapKit.Click(story.transform.Find("buttonClose").GetComponent<ButtonClose>());
        TestGame.Step();
        Assert.Null(MapKit.Popup("NodeStory"));
        Assert.Equal("14.3%", MapKit.Find<UILabel>("panelWorldMap/containerFooter/labelComplete").text);
        Assert.Equal(Color.white, MapKit.Find<UISprite>("panelWorldMap/containerMap/PrefabMapNodes/node2").color);
    }

    // Job 10: a battle node's popup locks mastery until the node is won, and its button starts the
    // node's run and closes the popup.
    [Fact]
    public void BattleNodeStartsItsRun()
    {
        MapKit.Boot(true);
        Game.MapM.SetNodeStatus(1, 1);
        MapKit.Show();
        MapKit.Tap(2);
        Transform bg = MapKit.Popup("NodeBattle").transform.Find("containerBG");
        Assert.True(bg.Find("buttonMaster/spriteFrame/spriteLocked").gameObject.activeSelf);
        Assert.False(bg.Find("buttonNormal/spriteFrame/spriteLocked").gameObject.activeSelf);
        Assert.Equal(.25f, bg.Find("containerMastery").GetComponent<UIWidget>().alpha);

        MapKit.Click(bg.Find("buttonNormal").GetComponent<ButtonPopupNodeBattle>());
        TestGame.Step();
        Assert.Same(Game.Data.gameModes.gameModeData[2], Game.ActiveGameMode);
        Assert.Same(Game.Data.mapNodeData.mapData[2], Game.ActiveMapNode);
        Assert.Equal(UIManager.Panels.HUD, Game.UI.curPanel);
        Assert.True(Game.PlayerM.isAlive);
        Assert.Null(MapKit.Popup("NodeBattle"));
    }

    // Job 10: the endless node keeps hero mode locked until its key item is owned; then the hero
    // tip shows once and the hero button starts the node's master mode.
    [Fact]
    public void EndlessNodeStartsHeroRunOnceUnlocked()
    {
        MapKit.Boot(true);
        MapKit.Show();
        MapKit.Tap(0);
        Transform hero = MapKit.Popup("NodeEndless").transform.Find("containerBG/containerHeroMode");
        Assert.True(hero.Find("containerLocked").gameObject.activeSelf);
        Assert.False(hero.Find("containerActive").gameObject.activeSelf);
        Game.PopupM.RemoveActivePopup();

        Game.KeyItemM.AddKeyItemLevel(2, false);
        MapKit.Tap(0);
        hero = MapKit.Popup("NodeEndless").transform.Find("containerBG/containerHeroMode");
        Assert.True(hero.Find("containerActive").gameObject.activeSelf);
        Assert.Equal(Game.Data.tips.tipData[5].title, MapKit.Title("Info"));
        Assert.Equal(1, Game.PlayerM.CurPlayer.tipsSeen[5]);

        MapKit.Click(hero.Find("containerActive/buttonHeromode").GetComponent<ButtonPopupNodeBattle>());
        TestGame.Step();
        Assert.Same(Game.Data.gameModes.gameModeData[1], Game.ActiveGameMode);
        Assert.Equal(E.GameModes.Hero, Game.ActiveGameMode.gameType);
    }

    // Job 12: the merchant's yes opens the shop of the node's wares; buying gives the selected item
    // when the player can afford it, and asks for gold otherwise.
    [Fact]
    public void MerchantShopSellsNodeWares()
    {
        MapKit.Boot();
        Game.MapM.SetNodeStatus(1, 1);
        Game.MapM.SetNodeStatus(2, 1);
        MapKit.Show();
        MapKit.Tap(3);
        PopupNodeMerchant merchant = MapKit.Popup("NodeMerchant").GetComponent<PopupNodeMerchant>();
        ButtonNGUI yes = merchant.transform.Find("containerBG/buttonYes").GetComponent<ButtonNGUI>();
        Assert.False(yes.gameObject.activeSelf);
        MapKit.Do(merchant.TextComplete);
        Assert.True(yes.gameObject.activeSelf);
        MapKit.Click(yes);
        TestGame.Step();
        Assert.Null(MapKit.Popup("NodeMerchant"));

        Transform shop = MapKit.Popup("ItemShop").transform;
        Assert.Equal(3, shop.Find("containerItems/panelGrid").childCount);
        MapKit.Click(shop.Find("containerItems/panelGrid").GetChild(2).Find("buttonSelect").GetComponent<ButtonSelectShopIcon>());
        UseItemDef elixir = Game.UseItemM.GetItemById((int)E.UseItemTypes.Elixir);
        Assert.Equal(elixir.name, shop.Find("containerInfo/labelName").GetComponent<UILabel>().text);

        PlayerDef pd = Game.PlayerM.CurPlayer;
        int owned = pd.ownedUseItems[elixir.id];
        Game.PlayerM.DecreaseCurrency(E.Currency.Gold, pd.CurrencyGold);
        Game.PlayerM.IncreaseCurrency(E.Currency.Gold, elixir.cost - 1);
        ButtonBuyShopItem buy = shop.Find("containerInfo/buttonBuy").GetComponent<ButtonBuyShopItem>();
        MapKit.Click(buy);
        Assert.Equal("Need Gold", MapKit.Title("Confirmation"));
        Assert.Equal(owned, pd.ownedUseItems[elixir.id]);

        Game.PlayerM.IncreaseCurrency(E.Currency.Gold, 1);
        MapKit.Click(buy);
        Assert.Equal(owned + 1, pd.ownedUseItems[elixir.id]);
    }
}
