/*
 * Shows one equipment slot of the current player. SetContents reads curGear at gearIndex. An empty
 * slot gets the plain frame with the background and no icon. Filled gear gets a legend frame when
 * it has legendary levels, plus an icon named from its id.
 */
using UnityEngine;

public class CmpGearIcon : MonoBehaviour
{
    public int gearIndex = 0;

    private UISprite spriteIcon;
    private UISprite spriteBG;

    private void Awake()
    {
        spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
        spriteBG = transform.FindChild("spriteBG").GetComponent<UISprite>();
    }

    public void SetContents()
    {
        GearDef gear = Game.PlayerM.CurPlayer.curGear[gearIndex];
        UISprite sprite = GetComponent<UISprite>();

        if ( gear == null )
        {
            // The icon's name is left as it was, but the line below hides it for an empty slot.
            sprite.spriteName = "frame_gear";
        }
        else
        {
            sprite.spriteName = gear.legendaryLevelCount > 0 ? "frame_gear_legend" : "frame_gear";
            spriteIcon.spriteName = "gearIcon_" + gear.id.ToString();
        }

        spriteBG.gameObject.SetActive(Game.PlayerM.CurPlayer.curGear[gearIndex] == null);
        spriteIcon.gameObject.SetActive(Game.PlayerM.CurPlayer.curGear[gearIndex] != null);

    }
}
