/*
 * Three NGUI buttons drive a key-item inventory view. Each is filled by SetContent, and on click
 * it selects or changes an item and then calls UpdateSelected on the owning CmpInventory so the
 * view can redraw. ButtonSelectKeyItem only selects an item. ButtonToggleKeyItem switches an
 * item's status between 1 and 2. ButtonUpgradeKeyItem compares the player's gold or epic coins
 * with the cost for the item's current level and buys the next level. Until SetContent has run,
 * each handler finds no item and makes no inventory change.
 */
using UnityEngine;

public class ButtonSelectKeyItem : ButtonNGUI
{
    private CmpInventory cmpInventory;
    /// <summary>
    /// -1 means no item is assigned yet, so clicks are ignored until SetContent supplies a real id.
    /// </summary>
    private int itemID = -1;

    public override void OnClick()
    {
        // Without an item, even the base button click handling is skipped.
        if ( itemID != -1 )
        {
            base.OnClick();
            cmpInventory.UpdateSelected(itemID);
        }
    }

    public void SetContent(CmpInventory cmp, int id)
    {
        this.cmpInventory = cmp;
        this.itemID = id;
    }
}

public class ButtonToggleKeyItem : ButtonNGUI
{
    private UILabel label;
    private KeyItemDef keyItemDef;
    private CmpInventory cmp;

    public override void Awake()
    {
        base.Awake();
        label  = transform.FindChild("label").GetComponent<UILabel>();
    }

    public override void OnClick()
    {
        base.OnClick();

        if ( keyItemDef != null )
        {
            // Status 0 is left alone. Status 1 becomes 2, and any other non-zero status becomes 1,
            // so 2 goes back to 1.
            if ( keyItemDef.GetStatus() != 0 )
            {
                if ( keyItemDef.GetStatus() == 1 )
                {
                    keyItemDef.SetStatus(2);
                }
                else
                {
                    keyItemDef.SetStatus(1);
                }
                // The inventory is told about the new status so it can redraw the selected item.
                cmp.UpdateSelected(keyItemDef.id);
                Game.SoundM.Play2DSound(E.SoundList.UIEquip, 1f, 1f);
            }
        }
    }

    public void SetContent(KeyItemDef _keyItemDef, CmpInventory _cmp)
    {
        this.keyItemDef = _keyItemDef;
        this.cmp = _cmp;
        // Only status 1 reads "on". Status 2 shows "off" with a red button.
        label.text = keyItemDef.GetStatus() == 1 ? "on" : "off";
        // The button is hidden for items that cannot toggle or that have status 0.
        gameObject.SetActive(keyItemDef.canToggle && keyItemDef.GetStatus() != 0);
        if ( _keyItemDef.GetStatus() == 2 )
        {
            SetButtonColor(GameDetails.UIColors[(int)E.UIColors.Red]);
        }
        else
        {
            SetButtonColor(GameDetails.UIColors[(int)E.UIColors.Teal]);
        }
    }
}

public class ButtonUpgradeKeyItem : ButtonNGUI
{
    private UILabel labelCost;
    private UISprite spriteCoinIcon;

    private CmpInventory cmpInventory;
    private KeyItemDef keyItemDef;

    public override void Awake()
    {
        base.Awake();
        labelCost = transform.FindChild("labelOkay").GetComponent<UILabel>();
        spriteCoinIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
    }

    public void SetContent(CmpInventory cmp, int id)
    {
        this.cmpInventory = cmp;
        this.keyItemDef = Game.KeyItemM.GetKeyItemByID(id);

        spriteCoinIcon.spriteName = keyItemDef.costType == (int)E.CurrencyTypes.EpicCoins ? "icon_epicCoin" : "icon_coin";

        // costLevels is indexed by the current level. The label changes only for levels 1 to
        // Length-1; for example, level 2 with four costs shows costLevels[2]. Otherwise the
        // earlier text stays.
        if ( keyItemDef.GetLevel() > 0 && keyItemDef.GetLevel() < keyItemDef.costLevels.Length )
        {
            labelCost.text = keyItemDef.costLevels[keyItemDef.GetLevel()].ToString();
        }
    }

    public override void OnClick()
    {
        base.OnClick();

        if ( keyItemDef != null )
        {
            // Level 0 and maxed items cannot be bought, but the click still reaches UpdateSelected
            // below.
            if ( keyItemDef.GetLevel() > 0 && !keyItemDef.GetIsMaxLevel() )
            {
                // Picks the wallet by costType, so goldAmt holds epic coins when the cost is in
                // epic coins.
                int goldAmt = ( keyItemDef.costType == (int)E.CurrencyTypes.EpicCoins ? Game.PlayerM.CurPlayer.CurrencyEpicCoins : Game.PlayerM.CurPlayer.CurrencyGold );

                // Checks the same cost index that SetContent shows in the label.
                if ( goldAmt >= keyItemDef.costLevels[keyItemDef.GetLevel()] )
                {
                    BuyKeyItem();
                }
                else
                {
                    UIManager.ShowNotEnoughGoldPopup();
                }
            }
            // This runs on every click with an item, so after a purchase the inventory is
            // refreshed here a second time.
            cmpInventory.UpdateSelected( keyItemDef.id );
        }
    }

    private void BuyKeyItem()
    {
        // The coroutine runs on Game.UI and bounces the inventory's level label.
        Game.UI.StartCoroutine(DQUtils.ScaleBounce(cmpInventory.labelLevel.transform, 0.15f, 0.07f, 0.07f));
        // This method subtracts no currency itself. UpdatePlayerHeader below redraws the header
        // after the level change.
        Game.KeyItemM.AddKeyItemLevel(keyItemDef.id, true);
        cmpInventory.UpdateSelected(keyItemDef.id);
        Game.SoundM.Play2DSound(E.SoundList.UIAchievementComplete, 1f, 1f);
        Game.UI.UpdatePlayerHeader();
    }
}
