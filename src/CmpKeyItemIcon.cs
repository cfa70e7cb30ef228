/*
 * One cell in the key item grid. It caches its child widgets on Awake, is bound to a key item
 * definition and the owning inventory by SetContent, and tints its icon and frame from the item's
 * numeric status. SetSelected toggles the highlight sprite and the off label and reapplies the
 * tint.
 */
using UnityEngine;

public class CmpKeyItemIcon : MonoBehaviour {
    
    private UILabel labelOff;
    private UISprite spriteIcon;
    private UISprite spriteSelected;
    private UISprite spriteFrame;
    private CmpInventory cmpInventory;
    private ButtonSelectKeyItem buttonSelectKeyItem;
    [HideInInspector]
    public KeyItemDef keyItemDef;

    /// <summary>
    /// Do setup
    /// </summary>
    void Awake()
    {
        labelOff = transform.FindChild("labelOff").GetComponent<UILabel>();
        spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
        spriteSelected = transform.FindChild("spriteSelected").GetComponent<UISprite>();
        spriteFrame = transform.FindChild("spriteFrame").GetComponent<UISprite>();
        buttonSelectKeyItem = transform.FindChild("buttonSelect").GetComponent<ButtonSelectKeyItem>();
        // This runs before SetContent, while keyItemDef is still null, so only the highlight is
        // hidden here.
        SetSelected(false);
    }

    /// <summary>
    /// Sets the content.
    /// </summary>
    /// <param name="_cmp">Cmp.</param>
    /// <param name="id">Identifier.</param>
    public void SetContent(CmpInventory _cmp, int id)
    {
        cmpInventory = _cmp;
        // An id of -1, or an id with no matching definition, leaves the previously bound
        // keyItemDef in place.
        if (id != -1)
        {
            if (Game.KeyItemM.GetKeyItemByID(id) != null)
            {
                keyItemDef = Game.KeyItemM.GetKeyItemByID(id);
            }
        }

        spriteIcon.spriteName = "keyItemIcon_" + keyItemDef.id.ToString();
        SetColor();
        // The id received, including -1, is passed on to the select button unchanged.
        buttonSelectKeyItem.SetContent(cmpInventory, id);
    }

    /// <summary>
    /// Sets the selected.
    /// </summary>
    /// <param name="on">If set to <c>true</c> on.</param>
    public void SetSelected(bool on)
    {
        spriteSelected.gameObject.SetActive(on);
        if(keyItemDef != null)
        {
            // The off label shows only for status 2.
            labelOff.gameObject.SetActive(keyItemDef.GetStatus() == 2);
            SetColor();
        }
    }
    

    /// <summary>
    /// Sets the color.
    /// </summary>
    public void SetColor()
    {
        if (keyItemDef != null)
        {
            // Status 1 gives a white icon, 0 a dark grey one and any other value light grey. The
            // frame is dark grey for any status above 0 and black otherwise.
            spriteIcon.color = keyItemDef.GetStatus() == 1 ? Color.white : new Color(0.8f, 0.8f, 0.8f);
            spriteIcon.color = keyItemDef.GetStatus() == 0 ? new Color(0.3f, 0.3f, 0.3f) : spriteIcon.color;
            spriteFrame.color = keyItemDef.GetStatus() > 0 ? new Color(0.3f, 0.3f, 0.3f) : new Color(0f, 0f, 0f);
        }
    }
}
