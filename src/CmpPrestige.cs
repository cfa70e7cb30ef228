/*
 * Prestige tab that shows legend level, perk points and a grid of perk icons. It lets the player
 * spend points on the selected perk and opens the legend popup. Init selects perk 0, wires the
 * legend and perk buttons, builds the icon grid once and calls UpdateInfo. UpdateInfo redraws
 * every label from the player's LegendInfo and selectedPerk, then refreshes the icon highlights.
 * The icons also write selectedPerk and call UpdateInfo, so that field is the state the tab and
 * its icons share. Three test buttons change legend data only when the debug flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class CmpPrestige : CmpActiveTab {
    private ButtonNGUI buttonLegend;
    private ButtonNGUI buttonPerk;
    private Transform containerLevel;
    private Transform containerLegend;
    private Transform containerPerks;
    private Transform containerPerkInfo;
    private UIGrid grid;
    private UIScrollView scrollView;
    private UILabel labelCant;
    private UILabel labelCanLegend;
    private UILabel labelLegendLevel;
    private UILabel labelLegendNext;
    private UILabel labelPerkDesc;
    private UILabel labelPerkLevel;
    private UILabel labelPerkName;
    private UILabel labelPerkPoints;
    private UILabel labelPerkCost;
    private UILabel labelRequireLegend;
    private UILabel labelMaxed;
    private UISprite spriteLegendFrame;


    private List<CmpPerkIcon> cmpIcons = new List<CmpPerkIcon>();
    public PerkDef selectedPerk;

    /// <summary>
    /// Setup
    /// </summary>
    void Awake()
    {
        containerLevel = transform.FindChild("containerLevel");
        containerLegend = transform.FindChild("containerLegend");
        containerPerks = transform.FindChild("containerPerks");
        containerPerkInfo = transform.FindChild("containerPerkInfo");
        buttonLegend = containerLegend.transform.FindChild("buttonLegend").GetComponent<ButtonNGUI>();
        buttonPerk = containerPerkInfo.transform.FindChild("buttonPerk").GetComponent<ButtonNGUI>();
        grid = containerPerks.transform.FindChild("panelGrid").GetComponent<UIGrid>();
        scrollView = containerPerks.GetComponent<UIScrollView>();
        labelCant = containerLegend.transform.FindChild("labelCant").GetComponent<UILabel>();
        labelCanLegend = buttonLegend.transform.FindChild("labelLegend").GetComponent<UILabel>();
        labelLegendLevel = containerLevel.transform.FindChild("labelLevel").GetComponent<UILabel>();
        labelLegendNext = containerLevel.transform.FindChild("labelPoints").GetComponent<UILabel>();        
        labelPerkDesc = containerPerkInfo.transform.FindChild("labelDesc").GetComponent<UILabel>();
        labelPerkLevel = containerPerkInfo.transform.FindChild("labelLevel").GetComponent<UILabel>();
        labelPerkName = containerPerkInfo.transform.FindChild("labelName").GetComponent<UILabel>();
        labelPerkPoints = containerPerkInfo.transform.FindChild("labelPoints").GetComponent<UILabel>();
        labelPerkCost = buttonPerk.transform.FindChild("label").GetComponent<UILabel>();
        labelRequireLegend = containerPerkInfo.transform.FindChild("labelReqLegend").GetComponent<UILabel>();
        labelMaxed = containerPerkInfo.transform.FindChild("labelMaxed").GetComponent<UILabel>();
        spriteLegendFrame = containerLevel.transform.FindChild("spriteLevelFrame").GetComponent<UISprite>();

        // These handlers do nothing unless GameDetails.isDebug is set, and none of them redraws
        // the tab, so their effect shows on the next UpdateInfo.
        transform.FindChild("buttonTest").GetComponent<ButtonNGUI>().ClickCallback = Cheat;
        transform.FindChild("buttonTest1").GetComponent<ButtonNGUI>().ClickCallback = Cheat1;
        transform.FindChild("buttonTest2").GetComponent<ButtonNGUI>().ClickCallback = Cheat2;


    }
    /// <summary>
    /// Test Perks
    /// </summary>
    void Cheat()
    {
        if (GameDetails.isDebug)
        {
            Game.PlayerM.CurPlayer.LegendInfo.perkPoints++;
        }
    }
    /// <summary>
    /// Test Prestige
    /// </summary>
    void Cheat1()
    {
        if (GameDetails.isDebug)
        {
            Game.PrestigeM.ResetPrestige();            
        }
    }
    /// <summary>
    /// Test legend level
    /// </summary>
    void Cheat2()
    {
        if (GameDetails.isDebug)
        {
            Game.PlayerM.CurPlayer.LegendInfo.legendLevel++;
        }
    }

    public override void Init()
    {
        base.Init();
        selectedPerk = Game.PrestigeM.GetPerkByID(0);
        // Assigning ClickCallback replaces any earlier handler, so calling Init again does not
        // stack callbacks.
        buttonLegend.ClickCallback = PrestigeCheck;
        buttonPerk.ClickCallback = PerkClick;
        // Populate runs before UpdateInfo so the icons exist when UpdateInfo ends by highlighting
        // them.
        Populate();
        UpdateInfo();

        // Check tip
        if (Game.KeyItemM.GetKeyItemStatus(19) > 0)
        {
            // Tip 16 is checked only once key item 19 has a status above 0.
            Game.CheckTip(16);
        }
    }
    /// <summary>
    /// Perk button
    /// </summary>
    void PerkClick()
    {
        // No point or level check is made here. UpdateInfo hides this button when the perk is at
        // MaxLevel or still locked.
        Game.PrestigeM.AddPerkLevel(selectedPerk.id);
        UpdateInfo();
    }
    /// <summary>
    /// Opens the legend popup from the legend button
    /// </summary>
    void PrestigeCheck()
    {
        Game.PopupM.SetActivePopup(E.PopupList.Legend);
    }
    /// <summary>
    /// Prestige call from legend button
    /// </summary>
    void Prestige()
    {
        Game.PrestigeM.Prestige();
    }
    /// <summary>
    /// Update the legend label and icons
    /// </summary>
    public void UpdateInfo()
    {
        labelLegendLevel.text = Game.PlayerM.CurPlayer.LegendInfo.legendLevel.ToString();
        labelPerkPoints.text = Game.PlayerM.CurPlayer.LegendInfo.perkPoints.ToString();
        // With zero points the pulsing tween stops and the count turns red.
        labelPerkPoints.GetComponent<TweenAlpha>().enabled = Game.PlayerM.CurPlayer.LegendInfo.perkPoints > 0;
        labelPerkPoints.color = Game.PlayerM.CurPlayer.LegendInfo.perkPoints > 0 ? Color.white : Color.red;
        // Perk description collection
        string augment = string.Empty;
        labelPerkName.text = selectedPerk.name;
        labelPerkDesc.text = selectedPerk.desc;
        // Go through the attributes in the description and replace the text with the current value
        for (int i = 0; i < selectedPerk.attribs.Length; i++)
        {
            // Placeholders are numbered by attribute index, so a perk with two attributes uses
            // [value0] and [value1] in its desc.
            string attrib = "[value" + i.ToString() + "]";
            // A level 0 perk shows its level 1 value, so unowned perks still show what the first
            // level gives. Column 0 of values is never read in this method.
            float value = selectedPerk.values[i, selectedPerk.GetLevel() == 0 ? 1 : selectedPerk.GetLevel()];
            // Each value is wrapped in an NGUI colour tag pair so it renders green.
            labelPerkDesc.text = labelPerkDesc.text.Replace(attrib, "[4CFF4C]" + Game.UI.GetAttribDisplayValue(selectedPerk.attribs[i], value).ToString() + "[-]");
            // If the value is not max, augment a string to append it to the description
            if (selectedPerk.GetLevel() > 0 && !selectedPerk.IsMaxed)
            {

                // The increase is the step to the next level. For example, values 5 at level 1 and
                // 8 at level 2 give "+3" while the perk is level 1.
                float increase = selectedPerk.values[i, selectedPerk.GetLevel() + 1] - selectedPerk.values[i, selectedPerk.GetLevel()];
                augment = augment + "[4CFF4C]+" + Game.UI.GetAttribDisplayValue(selectedPerk.attribs[i], increase) + "[-]";
                // Separators go between attributes only, not after the last one.
                augment += i < selectedPerk.attribs.Length - 1 ? ", " : string.Empty;
            }
        }

        // If not at max and not at level 0, append the desc
        if(selectedPerk.GetLevel() > 0 && !selectedPerk.IsMaxed)
        {
            labelPerkDesc.text += " Next: " + augment + "[-]";
        }
        // Show the level
        labelPerkLevel.text = "Lv. " + selectedPerk.GetLevel().ToString() + "/" + selectedPerk.MaxLevel;
        labelRequireLegend.text = "Requires\nLegend " + selectedPerk.reqLegendLevel.ToString();
        labelRequireLegend.gameObject.SetActive(!selectedPerk.IsUnlocked);
        // The label shows GetCost(), and the colour is set by comparing against it.
        labelPerkCost.text = selectedPerk.GetCost().ToString();
        // If player has enought points color it white, else red
        labelPerkCost.color = Game.PlayerM.CurPlayer.LegendInfo.perkPoints >= selectedPerk.GetCost() ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
        // set the banner
        int id = Mathf.Clamp(Game.PlayerM.CurPlayer.LegendInfo.legendLevel-1, 0, 4);
        // The banner index is legend level minus 1, clamped to 0..4. Levels 0 and 1 both use
        // legendBanner_0, level 9 uses legendBanner_4, and level 0 is then greyed out.
        spriteLegendFrame.spriteName = "legendBanner_" + id.ToString();
        spriteLegendFrame.color = Game.PlayerM.CurPlayer.LegendInfo.legendLevel > 0 ? Color.white : new Color(0.3f, 0.3f, 0.3f);
        labelMaxed.gameObject.SetActive(selectedPerk.IsMaxed);

        string s1 = "Legend now to earn [FF00FF][value][-] Perk Points and a level bonus!";
        // The same potential point count fills this text and decides below whether the legend
        // button or the can't-legend label is shown.
        s1 = s1.Replace("[value]", Game.PrestigeM.GetPotentialPerkPoints().ToString());
        labelCanLegend.text = s1;

        string s2 = "You must be at least level [FF4C4C][value][-] to Legend.";
        s2 = s2.Replace("[value]", GameDetails.legendMinLevel.ToString());
        labelCant.text = s2;

        // One of these two shows for any count of 0 or more, but a negative count would hide both.
        buttonLegend.gameObject.SetActive(Game.PrestigeM.GetPotentialPerkPoints() > 0);
        labelCant.gameObject.SetActive(Game.PrestigeM.GetPotentialPerkPoints() == 0);

        // Perks
        buttonPerk.gameObject.SetActive(selectedPerk.GetLevel() < selectedPerk.MaxLevel && selectedPerk.IsUnlocked);
        // The icon refresh runs last, so the grid reflects any level or selection change made
        // before this call.
        SetSelectedIcons();
    }
    /// <summary>
    /// Selects the perk icon in the grid
    /// </summary>
    public void SetSelectedIcons()
    {
        for (int i = 0; i < cmpIcons.Count; i++)
        {
            // Icons are matched by perk id, and every icon also refreshes its lock, tint and gold
            // sprite, not just the selected one.
            cmpIcons[i].SetSelected(selectedPerk.id == cmpIcons[i].perk.id);
        }
    }
    // Populate perk grid
    void Populate()
    {
        // The grid is built once, so later Init calls keep the existing icons.
        if (cmpIcons.Count == 0)
        {
            cmpIcons = new List<CmpPerkIcon>();
            // One icon per entry in perkData, in data order.
            for (int i = 0; i < Game.Data.perkData.data.Length; i++)
            {
                GameObject go = NGUITools.AddChild(grid.transform.gameObject, Resources.Load("UI/Cmps/cmpPerkIcon") as GameObject);
                go.GetComponent<CmpPerkIcon>().SetContents(Game.Data.perkData.data[i], this);
                cmpIcons.Add(go.gameObject.GetComponent<CmpPerkIcon>());
            }
        }
    }
}
