/*
 * Draws one gear slot in the gear shop grid. Awake caches the child widgets by name, and
 * SetContents fills them from a GearDef. The locks are layered in a fixed order: the level or
 * unowned-legendary lock comes first, then the special-unlock check replaces it, then a
 * legend-level requirement hides it in favour of the legend lock badge. The popup toggles
 * SetSelect and SetEquipped afterwards and matches icons to gear through id.
 */
using UnityEngine;

public class CmpShopGearIcon : MonoBehaviour
{
    private UISprite spriteGearIcon;
    private UISprite spriteLock;
    private UISprite spriteLegendLock;
    private UISprite spriteSelected;
    private UISprite buttonSelect;
    private UISprite spriteEquipped;
    private UISprite spriteFrame;
    private UILabel labelLegendLevel;
    private UILabel labelLegendaryLevel;
    [HideInInspector]
    public int id = -1;
    private void Awake()
    {
        spriteGearIcon = transform.FindChild("spriteGearIcon").GetComponent<UISprite>();
        spriteLock = transform.FindChild("spriteLock").GetComponent<UISprite>();
        spriteLegendLock = transform.FindChild("spriteLegendLock").GetComponent<UISprite>();
        buttonSelect = transform.FindChild("buttonSelect").GetComponent<UISprite>();
        spriteSelected = transform.FindChild("spriteSelected").GetComponent<UISprite>();
        spriteEquipped = transform.FindChild("spriteEquipped").GetComponent<UISprite>();
        spriteFrame = transform.FindChild("spriteFrame").GetComponent<UISprite>();
        labelLegendLevel = spriteLegendLock.transform.FindChild("labelLevel").GetComponent<UILabel>();
        labelLegendaryLevel = transform.FindChild("labelLegendaryLevel").GetComponent<UILabel>();
        labelLegendaryLevel.color = GameDetails.GetColor(E.Colors.CautionYellow);
    }

    public void SetContents(GearDef gear, PopupShopGear popup)
    {
        id = gear.id;
        spriteGearIcon.spriteName = "gearIcon_" +  gear.id;
        // A purple lock marks gear priced in EpicCoins or gear that has a special unlock.
        spriteLock.spriteName = (gear.costType == (int)E.CurrencyTypes.EpicCoins || gear.specialUnlockID != -1) ? "icon_lock_purple" : "icon_lock";
        // The slot is locked when the player is below the required level, or when the gear is
        // legendary (legendaryLevelCount above zero) and not yet owned.
        bool lock_val = (Game.PlayerM.CurPlayer.level < gear.reqLevel || (gear.legendaryLevelCount > 0 && !gear.GetIsOwned()));
        spriteLock.gameObject.SetActive(lock_val);
        if (!lock_val && gear.legendaryLevelCount > 0)
        {
            labelLegendaryLevel.gameObject.SetActive(true);
            // The legendary level is read by gear id from the player's array. A value of 10 shows
            // "MAX!", and any other value, such as 3, shows "LV.3".
            int curLevel = Game.PlayerM.CurPlayer.legendaryGearLevels[gear.id];
            if (curLevel == 10)
            {
                labelLegendaryLevel.text = "MAX!";
            }
            else
            {
                labelLegendaryLevel.text = "LV." + curLevel;
            }
            
        }
        else
        {
            labelLegendaryLevel.gameObject.SetActive(false);
        }
        if (gear.specialUnlockID != -1)
        {
            // For special-unlock gear, only this check decides the ordinary lock, whatever the
            // level test above gave.
            spriteLock.gameObject.SetActive(Game.PlayerM.GetSpecialLocked(gear.specialUnlockID));
        }

        // Same < test as just below: the ordinary lock is hidden only while the legend lock badge
        // is shown.
        bool lock_legend_val = (Game.PlayerM.CurPlayer.LegendInfo.legendLevel < gear.reqLegendLevel);
        labelLegendLevel.text = gear.reqLegendLevel.ToString();
        spriteLegendLock.gameObject.SetActive((Game.PlayerM.CurPlayer.LegendInfo.legendLevel < gear.reqLegendLevel));
        if (lock_legend_val)
        {
            spriteLock.gameObject.SetActive(false);
        }
        // Unowned gear is tinted to 65% grey with a black frame; owned gear is drawn at full
        // colour with a dark grey frame.
        spriteGearIcon.color = Game.GearM.OwnsGear(gear.id) ?
            new Color(1, 1, 1, 1) : new Color(.65f, .65f, .65f, 1);
        spriteFrame.color = Game.GearM.OwnsGear(gear.id) ?
            new Color(0.3f, 0.3f, 0.3f) : new Color(0.0f, 0.0f, 0.0f);
        // The equipped marker is always cleared here; the popup sets it afterwards through
        // SetEquipped.
        spriteEquipped.gameObject.SetActive(false);
        buttonSelect.GetComponent<ButtonSelectGear>().SetGear(gear, popup);
    }
    

    public void SetSelect(bool on = false)
    {
        spriteSelected.gameObject.SetActive(on);
    }

    public void SetEquipped(bool equipped = false)
    {
        spriteEquipped.gameObject.SetActive(equipped);
        // Reapplies the ownership tint, so an icon brightens once its gear has been bought.
        spriteGearIcon.color = Game.GearM.OwnsGear(id) ?
            new Color(1, 1, 1, 1) : new Color(.65f, .65f, .65f, 1);
    }
    
}
