/*
 * Grid cell for one perk on the prestige tab. Awake caches child widgets and routes the attached
 * button's click to Click, which makes this perk the tab's selectedPerk and asks the tab to
 * redraw. SetContents binds the perk and the tab. SetSelected, which the tab calls for every icon,
 * refreshes the highlight, lock badge, grey tint and gold sprite.
 */
using UnityEngine;

public class CmpPerkIcon : MonoBehaviour {

    private ButtonNGUI buttonSelect;
    private UILabel labelLockLevel;
    private UISprite spriteIcon;    
    private UISprite spriteSelected;
    private UISprite spriteLock;
    public PerkDef perk;
    CmpPrestige cmpPrestige;

    void Awake()
    {
        spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
        spriteSelected = transform.FindChild("spriteSelected").GetComponent<UISprite>();
        spriteLock = transform.FindChild("spriteLock").GetComponent<UISprite>();
        labelLockLevel = spriteLock.transform.FindChild("labelLevel").GetComponent<UILabel>();
        buttonSelect = GetComponent<ButtonNGUI>();
        buttonSelect.ClickCallback = Click;
    }
    /// <summary>
    /// Sets the contents.
    /// </summary>
    /// <param name="_perk">Perk.</param>
    /// <param name="cmp">Cmp.</param>
    public void SetContents(PerkDef _perk, CmpPrestige cmp)
    {
        perk = _perk;
        cmpPrestige = cmp;
        spriteSelected.gameObject.SetActive(false);
        spriteLock.gameObject.SetActive(!perk.IsUnlocked);
        spriteIcon.spriteName = "perkIcon_" + perk.id.ToString();
        // The lock badge shows the legend level the perk requires.
        labelLockLevel.text = perk.reqLegendLevel.ToString();        
    }

    /// <summary>
    /// Selects perk in the prestige tab
    /// </summary>
    void Click()
    {
        // Click does nothing until SetContents has supplied both the tab and the perk.
        if (cmpPrestige != null)
        {
            if (perk != null)
            {
                cmpPrestige.selectedPerk = perk;
                cmpPrestige.UpdateInfo();
            }
        }
    }

    public void SetSelected(bool isOn)
    {
        spriteSelected.gameObject.SetActive(isOn);
        spriteLock.gameObject.SetActive(!perk.IsUnlocked);
        // Perks still at level 0 are drawn at half brightness.
        spriteIcon.color = perk.GetLevel() == 0 ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
        // Maxed perks switch to the sprite name with a _gold suffix; all others use the plain
        // perkIcon name.
        spriteIcon.spriteName = perk.IsMaxed ? "perkIcon_"+ perk.id.ToString() + "_gold" : "perkIcon_" + perk.id.ToString();
    }
}
