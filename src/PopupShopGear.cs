/*
 * Gear shop popup. Each of five tabs chooses a gear list, which is built into a grid of icon
 * prefabs; one icon is selected and its details appear in the info panel next to the player's
 * balance. SwitchTabs is a coroutine that destroys the current icons, waits until the end of the
 * frame and then rebuilds. gridIcons holds the spawned icons and has to be cleared before any
 * rebuild, because Populate only appends to it. selectedID stores the selected icon's index in
 * gridIcons, not a gear id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupShopGear : NGUIPopup
{

    private UIGrid grid;

    private UILabel labelGold;
    private UISprite spriteGoldIcon;

    private CmpShopGearInfo cmpShopGearInfo;

    private UIScrollView scrollGear;

    public int selectedID;

    /// <summary>
    /// Filled in Awake from buttonTab0 to buttonTab4; a tab's index matches the case number in
    /// BuildItemList.
    /// </summary>
    private ButtonSelectTab[] buttonSelectTabs = new ButtonSelectTab[5];


    public List<GameObject> gridIcons = new List<GameObject>();




    public override void Awake()
    {
        base.Awake();

        cmpShopGearInfo = transform.FindChild("containerInfo").
                                        FindChild("cmpShopGearInfo").
                                        GetComponent<CmpShopGearInfo>();

        scrollGear = transform.FindChild("containerGear").GetComponent<UIScrollView>();
        grid = scrollGear.transform.FindChild("panelGrid").GetComponent<UIGrid>();

        spriteGoldIcon = transform.FindChild("spriteGoldIcon").GetComponent<UISprite>();
        labelGold = spriteGoldIcon.transform.FindChild("labelGold").GetComponent<UILabel>();

        for (int i = 0; i < buttonSelectTabs.Length; i++)
        {
            buttonSelectTabs[i] = transform.FindChild("containerTabs").
                FindChild("buttonTab" + i).
                GetComponent<ButtonSelectTab>();
        }

        for (int i = 0; i < buttonSelectTabs.Length; i++)
        {
            buttonSelectTabs[i].popup = this;
        }
    }

    /// <summary>
    /// Builds the grid from a given list of gear ids instead of a tab; the -1 index is ignored when
    /// a list is passed. The wait lets Unity finish destroying the old icons, since Destroy takes
    /// effect at the end of the frame.
    /// </summary>
    private IEnumerator BuildSpecific(List<int> itemIds)
    {
        

        ClearList();

        yield return new WaitForEndOfFrame();

        BuildItemList(-1, itemIds);
    }

    public override void Start()
    {
        base.Start();
        UpdateTabSelection(0);
    }

    public IEnumerator SwitchTabs(int index)
    {
        ClearList();
        yield return new WaitForEndOfFrame();
        UpdateTabSelection(index);
    }

    /// <summary>
    /// Indices 0 to 2 filter by one gear type along with an int array whose meaning is set by
    /// CreateGearList. Index 3 passes no type with {1}, index 4 uses the legendary list, and any
    /// other index takes the default list. When customList is given, the index is ignored.
    /// </summary>
    private List<GearDef> BuildItemList(int index, List<int> customList = null)
    {
        if (customList == null)
        {
            switch (index)
            {
                case 0:
                    return Populate(Game.GearM.CreateGearList(
                        new E.GearTypes[1] { E.GearTypes.Weapon },
                        new int[2] { 0, 2 }
                        ));
                   
                case 1:
                    return Populate(Game.GearM.CreateGearList(
                        new E.GearTypes[1] { E.GearTypes.Armor },
                        new int[2] { 0, 2 } ));
                case 2:
                    return Populate(Game.GearM.CreateGearList(
                        new E.GearTypes[1] { E.GearTypes.Accessory },
                        new int[3] { 0, 2, 4 } ));

                case 3:
                    return Populate(Game.GearM.CreateGearList(
                        null,
                        new int[1] { 1 } ));

                case 4:
                    return Populate(Game.GearM.CreateLegendaryList());

                default:
                    return Populate(Game.GearM.CreateGearList());
                        
            }
        }
        return Populate(Game.GearM.CreateGearList(new E.GearTypes[3] { E.GearTypes.Armor, E.GearTypes.Accessory, E.GearTypes.Weapon },
            customList.ToArray()));
    }

    public void UpdateTabSelection(int index)
    {

        // On the legendary tab, tip 17 is shown only once: it is marked seen in tipsSeen before
        // the info popup opens.
        if (index == 4)
        {
            PlayerDef playerDef = Game.PlayerM.CurPlayer;
            if (playerDef.tipsSeen[17] == 0)
            {
                playerDef.tipsSeen[17] = 1;
                GameObject infoPopupGo = Game.PopupM.SetActivePopup(E.PopupList.Info);
                PopupInfo popup = infoPopupGo.GetComponent<PopupInfo>();

                TipDef infoTipDef = Game.Data.tips.tipData[17];
                popup.SetValues(infoTipDef.title, infoTipDef.desc, infoTipDef.iconName, null, false);
            }       
        }

        labelGold.text = Game.PlayerM.CurPlayer.CurrencyGold.ToString();

        for (int i = 0; i < buttonSelectTabs.Length; i++)
        {
            buttonSelectTabs[i].SetState(false);
        }
        buttonSelectTabs[index].SetState(true);

        
        // Chooses which gear to select. The inner break only leaves the slot loop, so the last
        // listed gear that is in any equipped slot wins, and the first listed gear is used if none
        // is equipped. For example, with list [5, 9, 12] and 9 and 12 equipped, gear 12 is
        // selected.
        List<GearDef> gearList = BuildItemList(index);
        bool containsEquipped = false;
        int selectedGear = 0;
        if (gearList != null)
        {
            for (int i = 0; i < gearList.Count; i++)
            {
                for (int j = 0; j < Game.PlayerM.CurPlayer.curGear.Length; j++)
                {
                    if (Game.PlayerM.CurPlayer.curGear[j] != null)
                    {
                        if (gearList[i].id == Game.PlayerM.CurPlayer.curGear[j].id)
                        {
                            containsEquipped = true;
                            selectedGear = gearList[i].id;
                            break;
                        }
                    }
                }
            }
        }
        selectedGear = (containsEquipped == true) ? selectedGear : gearList[0].id;




        SetSelectedIcon(selectedGear);
        SetEquippedIcon(selectedGear);
        

        // GetGearByID may return null here, and UpdateGearInformation handles that case.
        UpdateGearInformation(Game.GearM.GetGearByID(selectedGear));
    }

    public void UpdateGearInformation(GearDef gear)
    {
        // For null gear, the first icon is marked selected and entry 24 of the gear data is shown
        // instead.
        if (gear == null)
        {
            gridIcons[0].GetComponent<CmpShopGearIcon>().SetSelect(true);
            gear = Game.GearM.gearData.gearData[24];
        }
        cmpShopGearInfo.SetContents(gear, this);
        // The balance shown matches the gear's currency: epic coins for EpicCoins gear and gold
        // for everything else.
        int cost = (gear.costType == (int)E.CurrencyTypes.EpicCoins) ? Game.PlayerM.CurPlayer.CurrencyEpicCoins :
            Game.PlayerM.CurPlayer.CurrencyGold;
        string icon = (gear.costType == (int)E.CurrencyTypes.EpicCoins) ? "icon_epicCoin" : "icon_coin";
        spriteGoldIcon.spriteName = icon;
        labelGold.text = cost.ToString();
    }

    private List<GearDef> Populate(List<GearDef> gears = null)
    {
        if (gears != null)
        {
            for (int i = 0; i < gears.Count; i++)
            {
                // Skips only gear that is hidden until owned and not yet owned.
                if (!gears[i].hiddenUntilOwned || (gears[i].hiddenUntilOwned && gears[i].GetIsOwned()))
                {
                    GameObject icon = NGUITools.AddChild(grid.transform.gameObject,
                    Resources.Load("UI/Cmps/cmpShopGearIcon") as GameObject);

                    CmpShopGearIcon cmpIcon = icon.GetComponent<CmpShopGearIcon>();
                    cmpIcon.SetContents(gears[i], this);
                    gridIcons.Add(icon.gameObject);
                }
            }                
        }

        // Lays out the new icons and scrolls the view back to its start.
        grid.repositionNow = true;
        grid.Reposition();
        scrollGear.ResetPosition();
        // Returns the list as given, including hidden entries that were not added to the grid.
        return gears;
    }

    public void SetSelectedIcon(int id)
    {
        for (int i = 0; i < gridIcons.Count; i++)
        {
            CmpShopGearIcon curIcon = gridIcons[i].GetComponent<CmpShopGearIcon>();
            if (curIcon.id == id)
            {
                curIcon.SetSelect(true);
                // Stores the icon's index in gridIcons.
                selectedID = i;
            }
            else
            {
                curIcon.SetSelect();
            }
        }
    }
    public void SetEquippedIcon(int id)
    {
        for (int i = 0; i < gridIcons.Count; i++)
        {
            CmpShopGearIcon curIcon = gridIcons[i].GetComponent<CmpShopGearIcon>();
            // Each icon's equipped marker comes from its own gear's equipped state.
            curIcon.SetEquipped(Game.GearM.IsGearEquipped(Game.GearM.GetGearByID(curIcon.id)));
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
        // A fresh list replaces the old one, whose objects are destroyed at the end of the frame.
        gridIcons = new List<GameObject>();
    }

    public void HideEquipButton()
    {
        // Hides the buy button on the info panel.
        cmpShopGearInfo.buttonBuy.gameObject.SetActive(false);
    }
    

}
