/*
 * Acts as the buy/equip button in the gear shop popup, tied to one GearDef by SetContents, which
 * must run before any click. On click it buys the gear if the player can afford it and equips it
 * at once, equips owned gear, or unequips equipped non-weapon gear. Each click ends by calling
 * SetContents again, so the button's label, color, cost and flash always match the new ownership
 * and equip state.
 */
using UnityEngine;

public class ButtonBuyGear : ButtonNGUI 
{
    /// <summary>
    /// Set only by SetContents; OnClick dereferences both gear and popup.
    /// </summary>
    GearDef gear;
    UILabel labelCost;
    UILabel labelEquip;
    UISprite spriteGoldIcon;
    UISprite spriteFlasher;
    PopupShopGear popup;

    public override void Awake() 
    {
        base.Awake();

        labelCost = transform.FindChild("labelCost").GetComponent<UILabel>();
        labelEquip = transform.FindChild("labelEquip").GetComponent<UILabel>();
        spriteGoldIcon = transform.FindChild("spriteGoldIcon").GetComponent<UISprite>();
        spriteFlasher = transform.FindChild("spriteFlash").GetComponent<UISprite>();
    }
    public override void OnClick()
    {
        // Branches in order: buy when not owned, equip when owned but not equipped, unequip when
        // equipped and not a weapon; an equipped weapon falls through to the refresh only.
        if (!Game.GearM.OwnsGear(gear.id))
        {
            if (Game.PlayerM.GetHasEnoughCurrency(gear.cost, gear.costType))
            {
                base.OnClick();
                // For LikeUs and Twitter cost types the purchase also opens the matching URL from
                // GameDetails.
                if (gear.costType == (int)E.CurrencyTypes.LikeUs)
                    Application.OpenURL(GameDetails.GetZalriRelApps());
                if (gear.costType == (int)E.CurrencyTypes.Twitter)
                    Application.OpenURL(GameDetails.GetZalriRelTwitter());
                Game.SoundM.Play2DSound(E.SoundList.UIPurchase);

                // The second argument is true only for cost types other than LikeUs and Twitter.
                Game.GearM.BoughtGear(gear, gear.costType != (int)E.CurrencyTypes.LikeUs && gear.costType != (int)E.CurrencyTypes.Twitter);
                // equip it
                Game.GearM.EquipGear(gear);
                Game.SoundM.Play2DSound(E.SoundList.UIEquip);
                popup.UpdateGearInformation(gear);
                popup.SetEquippedIcon(gear.id);

                // show the effect
                Game.UI.StartCoroutine(DQUtils.ScaleBounce(popup.gridIcons[popup.selectedID].transform, .15f, .07f, .07f));
                Game.UI.StartCoroutine(DQUtils.FlashWidgetAlpha(popup.gridIcons[popup.selectedID].transform.FindChild("spriteFlash").GetComponent<UISprite>(), .1f));
            }
            else
            {
                // Nothing is bought, and the closing SetContents still refreshes the button.
                UIManager.ShowNotEnoughGoldPopup();
            }
        }
        else if (Game.GearM.OwnsGear(gear.id) && !Game.GearM.IsGearEquipped(gear))
        {
            base.OnClick();
            Game.GearM.EquipGear(gear);
            popup.SetEquippedIcon(gear.id);
            popup.UpdateGearInformation(gear);
            Game.SoundM.Play2DSound(E.SoundList.UIEquip);
        }
        else if (Game.GearM.IsGearEquipped(gear) && gear.gearType != E.GearTypes.Weapon)
        {
            base.OnClick();
            Game.GearM.UnEquipGear(Game.GearM.GetEquippedGearSlot(gear));
            // -1 clears the equipped marker, since nothing in this slot is equipped any more.
            popup.SetEquippedIcon(-1);
            popup.UpdateGearInformation(gear);
        }
        // Refreshes the button from the new state, e.g. a purchase turns the teal cost button into
        // a red Unequip button.
        SetContents(gear, popup);
    }   

    public void SetContents(GearDef gearDef, PopupShopGear pop)
    {
        gameObject.SetActive(true);
        gear = gearDef;
        popup = pop;

        // Resets every element to hidden and teal, then the branches below turn on only what the
        // current state needs.
        labelEquip.gameObject.SetActive(false);
        spriteGoldIcon.gameObject.SetActive(false);
        labelCost.gameObject.SetActive(false);
        SetButtonColor(GameDetails.UIColors[(int)E.UIColors.Teal]);
        spriteFlasher.gameObject.SetActive(true);

        spriteGoldIcon.spriteName = (gear.costType == (int)E.CurrencyTypes.EpicCoins) ? "icon_epicCoin" : "icon_coin";
        if (Game.GearM.OwnsGear(gear.id))
        {
            labelEquip.gameObject.SetActive(true);
            if (Game.GearM.IsGearEquipped(gearDef))
            {
                labelEquip.text = "Unequip";
                SetButtonColor(GameDetails.UIColors[(int)E.UIColors.Red]);
                spriteFlasher.gameObject.SetActive(false);
            }
            else
            {
                labelEquip.text = "Equip";
                SetButtonColor(GameDetails.UIColors[(int)E.UIColors.Blue]);
            }
            // dont allow unequipping or interacting with this
            if (Game.GearM.IsGearEquipped(gearDef) && gear.gearType == E.GearTypes.Weapon)
            {
                // An equipped weapon cannot be unequipped, so the whole button is hidden.
                gameObject.SetActive(false);
            }
        }
        else
        {
            SetButtonColor(GameDetails.UIColors[(int)E.UIColors.Teal]);
            if (gear.costType == (int)E.CurrencyTypes.LikeUs)
            {
                labelEquip.gameObject.SetActive(true);
                labelEquip.text = "Like Us";
            }
            else if (gear.costType == (int)E.CurrencyTypes.Twitter)
            {
                labelEquip.gameObject.SetActive(true);
                labelEquip.text = "Follow";
            }
            else
            {
                spriteGoldIcon.gameObject.SetActive(true);
                labelCost.gameObject.SetActive(true);
                labelCost.text = gear.cost.ToString();
                // The cost turns red when the player cannot afford it in the gear's currency type.
                labelCost.color = (Game.PlayerM.GetHasEnoughCurrency(gear.cost, gear.costType)) ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
            }
        }
        // Copied after SetButtonColor so the flash overlay matches the button's final color.
        spriteFlasher.color = GetComponent<UISprite>().color;
        // The check is strict and always against gold, e.g. a cost of 100 with exactly 100 gold
        // does not flash.
        SetFlash(gear.cost < Game.PlayerM.CurPlayer.CurrencyGold && !Game.GearM.IsGearEquipped(gearDef));
    }
}
