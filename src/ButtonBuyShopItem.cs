/*
 * Drives a shop item's buy button. Init stores the item definition and owning popup, hides the
 * cost and label widgets, then turns back on only those that suit the item's currency, and sets
 * the colour and flash. OnClick skips buying a maxed or unaffordable item; otherwise it opens a
 * web page for the two social currencies, hands the purchase to the manager for the item's shop
 * type and refreshes the popup. OnClick then ends by calling Init again with the same item, so the
 * button redraws after any change. Init must run before the first click, because OnClick reads
 * itemDef and popup.
 */
using UnityEngine;

public class ButtonBuyShopItem : ButtonNGUI
{
    private UILabel labelCost;

    private UISprite spriteGoldIcon;
    private UILabel labelEquip;

    private UISprite spriteFlasher;

    private BaseItemDef itemDef;
    private PopupItemShop popup;

    private CmpShopIcon cmpShopIcon;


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
        // A maxed item skips the purchase entirely but still reaches the Init call at the end,
        // which only redraws the button.
        if (!itemDef.GetIsMaxed())
        {
            if (Game.PlayerM.GetHasEnoughCurrency(itemDef.GetCost(), itemDef.costType))
            {
                // Do generic button stuff
                base.OnClick();
                // Special stuff
                if (itemDef.costType == (int)E.CurrencyTypes.LikeUs) Application.OpenURL(GameDetails.GetZalriRelApps(true));
                if (itemDef.costType == (int)E.CurrencyTypes.Twitter) Application.OpenURL(GameDetails.GetZalriRelTwitter());

                Game.SoundM.Play2DSound(E.SoundList.UIPurchase);

                // handle buying by each type                
                switch (itemDef.itemType)
                {
                    case E.ShopItemTypes.Gear:
                        // The flag passed here is true for every currency except LikeUs and
                        // Twitter, and the gear is equipped straight after it is bought.
                        Game.GearM.BoughtGear((GearDef)itemDef, (itemDef.costType != (int)E.CurrencyTypes.LikeUs && itemDef.costType !=(int)E.CurrencyTypes.Twitter));
                        Game.GearM.EquipGear((GearDef)itemDef);
                        break;
                    case E.ShopItemTypes.Spell:
                        Game.SpellM.AcquiredSpell((SpellDef)itemDef, true);
                        break;
                    case E.ShopItemTypes.Item:
                        Game.UseItemM.BoughtItem((UseItemDef)itemDef, true);
                        break;
                    case E.ShopItemTypes.KeyItem:
                        Game.KeyItemM.AddKeyItemLevel(itemDef.id);
                        break;
                    case E.ShopItemTypes.Pet:
                        Game.PetM.BuyPet(itemDef.id, true);
                        break;
                }
			
                Game.SoundM.Play2DSound(E.SoundList.UIEquip);
                // Refreshes the popup using its own current selection, so the info panel shows the
                // new ownership.
                popup.UpdateInfo(popup.SelectedID);
            }
            else
            {
                UIManager.ShowNotEnoughGoldPopup();
            }
        }

        // Redraws the button from the item's updated state whether or not a purchase happened.
        Init(itemDef, popup);
    }

    public void Init(BaseItemDef _itemDef, PopupItemShop _popup)
    {
        itemDef = _itemDef;
        popup = _popup;

        // The button is hidden when the item can't be bought, but the rest of Init still runs, so
        // its widgets are set up anyway.
        gameObject.SetActive(itemDef.CanBeBought());

        labelEquip.gameObject.SetActive(false);

        spriteGoldIcon.gameObject.SetActive(false);
        labelCost.gameObject.SetActive(false);

        SetButtonColor(GameDetails.UIColors[(int)E.UIColors.Teal]);
        spriteFlasher.gameObject.SetActive(true);

        labelCost.text = itemDef.cost.ToString();

        spriteGoldIcon.spriteName = (itemDef.costType == (int)E.CurrencyTypes.EpicCoins) ? "icon_epicCoin" : "icon_coin";

        // Widgets are turned back on only when the item is unowned or not maxed, so an owned,
        // maxed item keeps the teal button with neither a price nor a label showing.
        if (!itemDef.GetIsOwned() || !itemDef.GetIsMaxed())
        {
            SetButtonColor(GameDetails.UIColors[(int)E.UIColors.Teal]);
            switch (itemDef.costType)
            {
                case (int)E.CurrencyTypes.LikeUs:
                    labelEquip.gameObject.SetActive(true);
                    labelEquip.text = "Like Us";
                    break;
                case (int)E.CurrencyTypes.Twitter:
                    labelEquip.gameObject.SetActive(true);
                    labelEquip.text = "Follow";
                    break;
                default:
                    spriteGoldIcon.gameObject.SetActive(true);
                    // Spells show the price for their current level from costLevels; for example,
                    // at level 2 the label shows costLevels[2]. Other item types show cost.
                    labelCost.gameObject.SetActive(true);
                    // Special
                    labelCost.text = (itemDef.itemType == E.ShopItemTypes.Spell) ? ((SpellDef)itemDef).costLevels[((SpellDef)itemDef).GetLevel()].ToString() 
                        : itemDef.cost.ToString();
                    // The price turns red when the player lacks the amount in cost for the item's
                    // currency type.
                    labelCost.color = Game.PlayerM.GetHasEnoughCurrency(itemDef.cost, itemDef.costType) ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
                    break;
            }
        }

        spriteFlasher.color = GetComponent<UISprite>().color;
        // Flashes only when gold is strictly greater than cost and the item is unowned. With cost
        // 100 and gold 100 there is no flash. The flasher's colour is first copied from the button
        // sprite so the two match.
        SetFlash(itemDef.cost < Game.PlayerM.CurPlayer.CurrencyGold && !itemDef.GetIsOwned());
    }

}
