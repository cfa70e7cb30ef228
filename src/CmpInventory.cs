/*
 * Inventory tab for key items. Init builds a grid of icon components once from the sorted key item
 * list, selects the first entry, refreshes the collected count and may show a one-time tip.
 * UpdateSelected records the chosen id and definition, highlights the matching icon and redraws
 * the info, upgrade and find panels through UpdateInformation. Awake must run before Init, because
 * every later method uses the widget references it caches.
 */
using System.Collections.Generic;
using UnityEngine;

public class CmpInventory : CmpActiveTab {

    public int selectedID = 0;
    public KeyItemDef selectedItem;
	private UIWidget containerInfo;
	private UIWidget containerUpgrade;
	private UIWidget containerFind;
	private UIPanel containerSelect;
    private UIScrollView scrollView;
    private UIGrid grid;
    private UILabel labelCollected;
    private UILabel labelName;
    private UILabel labelDesc;
    private UILabel labelUpgrade;
	private UILabel labelFind;
	[HideInInspector]
	public UILabel labelLevel;
	private UISprite spriteIcon;
	private UISprite spriteIconBG;
    private ButtonToggleKeyItem buttonToggle;
    private ButtonUpgradeKeyItem buttonUpgrade;
    public List<CmpKeyItemIcon> gridItems = new List<CmpKeyItemIcon>();

    void Awake()
    {
        containerInfo = transform.FindChild("containerInfo").GetComponent<UIWidget>();
        containerUpgrade = transform.FindChild("containerUpgrade").GetComponent<UIWidget>();
        containerSelect = transform.FindChild("containerSelect").GetComponent<UIPanel>();
        containerFind = transform.FindChild("containerFind").GetComponent<UIWidget>();

		scrollView = containerSelect.GetComponent<UIScrollView>();
        grid = scrollView.transform.FindChild("panelGrid").GetComponent<UIGrid>();
        labelCollected = transform.FindChild("labelCollected").GetComponent<UILabel>();
        labelName = containerInfo.transform.FindChild("labelName").GetComponent<UILabel>();
        labelDesc = containerInfo.transform.FindChild("labelDesc").GetComponent<UILabel>();
		labelUpgrade = containerUpgrade.transform.FindChild("labelUpgrade").GetComponent<UILabel>();
		labelLevel = containerInfo.transform.FindChild("labelLevel").GetComponent<UILabel>();
		labelFind = containerFind.transform.FindChild("labelFind").GetComponent<UILabel>();		
		spriteIcon = containerInfo.transform.FindChild("spriteIcon").GetComponent<UISprite>();
		spriteIconBG = containerInfo.transform.FindChild("spriteFrame").transform.FindChild("Sprite").GetComponent<UISprite>();
        buttonToggle = containerInfo.transform.FindChild("buttonToggle").GetComponent<ButtonToggleKeyItem>();
        buttonUpgrade = containerUpgrade.transform.FindChild("buttonUpgrade").GetComponent<ButtonUpgradeKeyItem>();
    }

    /// <summary>
    /// Do setup
    /// </summary>
    public override void Init()
    {
        // The grid is built only on the first Init, so reopening the tab reuses the existing icons
        // instead of adding duplicates.
        if (gridItems.Count == 0)
        {
            Populate(Game.Data.keyItems.keyItemsSorted);
        }

        // Selection resets to the first icon on every Init, which needs at least one icon to exist
        // since gridItems[0] is read.
        UpdateSelected(gridItems[0].keyItemDef.id);
        SetCollected();


        // Tip slot 8 works as a seen flag: it is set before the info popup opens, so the popup
        // appears only the first time for this player.
        if (Game.PlayerM.CurPlayer.tipsSeen[8] == 0)
        {
            Game.PlayerM.CurPlayer.tipsSeen[8] = 1;
            TipDef td = Game.Data.tips.tipData[8];
            // Open the info screen
            Game.PopupM.SetActivePopup(E.PopupList.Info).GetComponent<PopupInfo>().SetValues(
                td.title,
                td.desc,
                td.iconName);
            
        }
	}

	/// <summary>
	/// Selects a key item and refreshes the display.
	/// </summary>
	/// <param name="_id">Identifier.</param>
	public override void UpdateSelected(int _id = -1)
    {
        // Passing -1, the default, keeps the current selection and only refreshes highlights and
        // text, as the level-up test button does after adding a level.
        if (_id != -1)
        {
            selectedID = _id;
            selectedItem = Game.KeyItemM.GetKeyItemByID(selectedID);            
        }

        for (int i = 0; i < gridItems.Count; i++)
        {
            gridItems[i].SetSelected(selectedID == gridItems[i].keyItemDef.id);
        }

        UpdateInformation();
    }

	/// <summary>
    /// Update container with item information
    /// </summary>
    void UpdateInformation()
    {
        // Reads selectedItem, so a valid id must have been given to UpdateSelected at least once
        // before this runs.
        labelName.text = selectedItem.name;
        labelDesc.text = Game.KeyItemM.GetKeyItemDesc(selectedItem.id, false);
		labelLevel.text = selectedItem.GetLevel().ToString();
		labelLevel.gameObject.SetActive(selectedItem.GetLevel() > 0);
        spriteIcon.spriteName = "keyItemIcon_" + selectedItem.id.ToString();
        // Two-step tint: Bought gives white and any other status light grey, and then Locked
        // overrides that with dark grey.
        spriteIcon.color = selectedItem.GetStatus() == (int)E.ItemStatus.Bought ? Color.white : new Color(0.8f, 0.8f, 0.8f);
        spriteIcon.color = selectedItem.GetStatus() == (int)E.ItemStatus.Locked ? new Color(0.3f, 0.3f, 0.3f) : spriteIcon.color;
		spriteIconBG.color = selectedItem.GetStatus() == (int)E.ItemStatus.Bought ? Color.white : new Color(0.4f, 0.4f, 0.4f);
        buttonUpgrade.SetContent(this, selectedID);

        // The upgrade panel appears only from level 1 up to the second-to-last index of values.
        // For example, with 4 values, levels 1 and 2 show it and level 3 does not.
        bool showUpgrade = selectedItem.GetLevel() > 0 && selectedItem.GetLevel() < selectedItem.values.Length-1;
		containerUpgrade.gameObject.SetActive(showUpgrade);
        if (showUpgrade)
        {            
            labelUpgrade.text = Game.KeyItemM.GetKeyItemDesc(selectedItem.id, true);
        }
        
        buttonToggle.SetContent(selectedItem, this);

		labelFind.text = selectedItem.GetIsMaxLevel() ? 
			selectedItem.name +" is at [" + GameDetails.UIColors[(int)E.UIColors.Yellow] + "]max level[-]" 
			: selectedItem.findText;
		// The find panel shows for locked items, with their findText, and for maxed items, with
		// the yellow max level message built above.
		containerFind.gameObject.SetActive(selectedItem.GetStatus() == (int)E.ItemStatus.Locked || selectedItem.GetIsMaxLevel());
	}

	/// <summary>
	/// Update the Collected label
	/// </summary>
	public void SetCollected()
    {
        labelCollected.text = "Key Items Found: " 
			+ Game.KeyItemM.GetKeyItemsCollected()[0].ToString() 
			+ "/" + Game.KeyItemM.GetKeyItemsCollected()[1].ToString();

        // Integer division: the quotient is 1 only when found equals total (7/7 = 1, 6/7 = 0),
        // which turns the label yellow.
        labelCollected.color = Game.KeyItemM.GetKeyItemsCollected()[0] / Game.KeyItemM.GetKeyItemsCollected()[1] == 1 ? Utils.HexToColor(GameDetails.UIColors[(int)E.UIColors.Yellow]) : Color.white;
    }

    /// <summary>
    /// Creates the Grid of items
    /// </summary>
    /// <param name="items"></param>
    List<KeyItemDef> Populate(List<KeyItemDef> items = null)
    {
        // With null input nothing is added, but the grid is still repositioned and the scroll view
        // reset, and the argument is returned unchanged.
        if (items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                GameObject go = NGUITools.AddChild(grid.transform.gameObject, Resources.Load("UI/Cmps/cmpKeyItemIcon") as GameObject);
                go.GetComponent<CmpKeyItemIcon>().SetContent(this, items[i].id);
                // Scale is set to 0.95 on every axis, replacing the prefab's scale.
                go.transform.localScale = new Vector3(0.95f,0.95f,0.95f);
                gridItems.Add(go.GetComponent<CmpKeyItemIcon>());
            }
        }

        // Reposition lays the new children out now, and then the scroll view is reset to fit the
        // new content.
        grid.repositionNow = true;
        grid.Reposition();

        scrollView.ResetPosition();

        return items;
    }
}
