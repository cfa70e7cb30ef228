/*
 * Popup shown after a legend reset. SetContents writes the new legend level and the earned points,
 * picks a store item for doubling the points and hands it to the purchase button. It then shows
 * the purchase section or the plain section depending on store availability. Start hides the panel
 * and runs a coroutine that starts a flash, reveals the panel after a quarter second and plays a
 * sound. The purchase button calls ToggleClickShield to turn the shield on after starting a
 * purchase and off after a store error.
 */
using UnityEngine;
using System.Collections;

public class PopupLegendComplete : MonoBehaviour {

    private UIWidget containerBG;
    private Transform clickShield;
    private Transform containerSpecial;
    private Transform containerNoSpecial;
    private UILabel labelDesc;
    private UILabel labelBonusDesc;
    private UILabel labelLevel;
    private UISprite spriteIcon;
    private UISprite spriteScreenFlash;
    private ButtonPurchasePerks buttonPurchase;

    /// <summary>
    /// Do Setup
    /// </summary>
    void Awake()
    {
        containerBG = transform.FindChild("containerBG").GetComponent<UIWidget>();
        clickShield = transform.FindChild("ClickShieldActive");
        containerSpecial = containerBG.transform.FindChild("containerSpecial");
        containerNoSpecial = containerBG.transform.FindChild("containerNoSpecial");
        labelDesc = containerBG.transform.FindChild("labelDesc").GetComponent<UILabel>();
        labelBonusDesc = containerSpecial.transform.FindChild("labelBonusDesc").GetComponent<UILabel>();
        labelLevel = containerBG.transform.FindChild("labelLevel").GetComponent<UILabel>();
        spriteScreenFlash = transform.FindChild("spriteFlash").GetComponent<UISprite>();
        spriteIcon = containerBG.transform.FindChild("spriteIcon").GetComponent<UISprite>();
        buttonPurchase = containerSpecial.transform.FindChild("buttonYes").GetComponent<ButtonPurchasePerks>();
    }
    /// <summary>
    /// Set up with level and perk points won
    /// </summary>
    /// <param name="_level"></param>
    /// <param name="_points"></param>
    public void SetContents(int _level, int _points)
    {
        // The shield starts off every time the contents are set.
        ToggleClickShield(false);
        labelLevel.text = _level.ToString();
        labelDesc.text = "You are now [FF00FF]Legend " + _level.ToString() + "[-]! and have earned [FF00FF]" + _points.ToString() + "[-] Perk Points!";
        labelBonusDesc.text = "Would you like to double your points to [FF00FF]"+(_points * 2).ToString() + "[-]?";
        // Integer division picks the store item. For example, 3 points give index 0 and item 13, 6
        // give 1 and item 14, 4 give 0, and 1 or 2 give -1 and item 12.
        int index = Mathf.RoundToInt((_points / 3) - 1);
        // Init runs before the sections are toggled, so the price label is filled even when the
        // purchase section is then hidden.
        buttonPurchase.Init(Game.StoreItemM.storeItemData.storeItemData[13+index], this);
        bool canPurchase = UnityServices.CanPurchase();
        containerSpecial.gameObject.SetActive(canPurchase);
        containerNoSpecial.gameObject.SetActive(!canPurchase);

        // set the banner
        int id = Mathf.Clamp(Game.PlayerM.CurPlayer.LegendInfo.legendLevel-1, 0, 4);
        spriteIcon.spriteName = "legendBanner_" + id.ToString();
        spriteIcon.color = Game.PlayerM.CurPlayer.LegendInfo.legendLevel > 0 ? Color.white : new Color(0.3f, 0.3f, 0.3f);
    }
    /// <summary>
    /// Start a screen flash
    /// </summary>
    void Start()
    {
        // Make it invisible to start
        spriteScreenFlash.alpha = 0;
        // The whole panel stays invisible until the coroutine sets its alpha back.
        GetComponent<UIPanel>().alpha = 0;
        StartCoroutine(ScreenFlash());
    }

    /// <summary>
    /// Toggle the click shield (for purchasing popups mainly)
    /// </summary>
    /// <param name="turnOn"></param>
    public void ToggleClickShield(bool turnOn)
    {
        clickShield.gameObject.SetActive(turnOn);
    }
    /// <summary>
    /// Give legend popup a screen flash
    /// </summary>
    IEnumerator ScreenFlash()
    {
        // Start the flash of screen opacity 1 -> 0
        StartCoroutine(DQUtils.FlashWidgetAlpha(spriteScreenFlash, 0.5f));
        // The flash is started as its own coroutine, so this wait does not wait for it to finish.
        yield return new WaitForSeconds(0.25f);
        // Set opacity back to 1
        GetComponent<UIPanel>().alpha = 1;
        spriteScreenFlash.alpha = 1;
        // The sound plays together with the reveal, 0.25 seconds after Start.
        Game.SoundM.Play2DSound(E.SoundList.UIAchievementComplete, 1f, 1f);
    }
}
