/*
 * A daily login reward screen with five reward slots, a streak progress bar and a white
 * screen-flash overlay. Awake caches the widgets and the slots item0 to item4. Callers then drive
 * the screen through UpdateProgress, SetStreakText and the per-slot SetClaimed, SetLocked and
 * SetUnlocked. Unlocking a slot runs UnlockCR: the slot fades in, the screen flashes, a checkmark
 * appears and a prize popup opens. The fifth slot instead opens a chest popup, whose post-open
 * callback fades all five slots out and locks them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupDailyLogin : MonoBehaviour
{
    private const string kCheckmarkSpriteName = "dailyLogin_checkmark";

    [NonSerialized]
    public ButtonDailyReward[] itemButtons;
    [NonSerialized]
    public UILabel labelNextStreak;
    [NonSerialized]
    public UILabel labelStreak;

    private UISprite spriteBar;
    private UISprite spriteScreenFlash;
    private UILabel labelGoldLeft;
    private UILabel labelGoldRight;

    public PopupDailyLogin()
    {
    }

    void Awake()
    {
        // Screen Flash
        Transform spriteFlash = transform.FindChild("spriteFlash");
        spriteScreenFlash = spriteFlash.GetComponent<UISprite>();
        // The flash starts fully transparent, with a depth of 15 so that it draws above
        // lower-depth widgets in the same panel when it is flashed.
        spriteScreenFlash.alpha = 0;
        spriteScreenFlash.depth = 15;

        // Daily Streak
        Transform parentStreak = transform.FindChild("parentStreak");
        labelNextStreak = Utils.GetChildLabel(parentStreak, "labelNextStreak");
        labelStreak = Utils.GetChildLabel(parentStreak, "labelStreak");
        spriteBar = Utils.GetComponentInChild<UISprite>(parentStreak, "spriteProgress");
        labelGoldLeft = Utils.GetChildLabel(parentStreak.FindChild("spriteGoldLeft"), "labelGoldLeft");
        labelGoldRight = Utils.GetChildLabel(parentStreak.FindChild("spriteGoldRight"), "labelGoldRight");

        // Items
        int itemCount = 5;
        // Slots are looked up by the names item0 to item4. Index checks elsewhere in this class
        // assume exactly these five, with slot 4 being the chest.
        itemButtons = new ButtonDailyReward[itemCount];
        Transform parentItems = transform.FindChild("parentItems");
        for (int i = 0; i < itemCount; ++i)
        {
            GameObject itemGO = Utils.FindGO(parentItems, "item" + i);
            ButtonDailyReward itemButton = itemGO.GetComponent<ButtonDailyReward>();
            itemButton.Initialize();
            itemButton.ignoreGraphicSwap = true;
            itemButtons[i] = itemButton;
        }
    }

    public void UpdateProgress(int currentGold, int targetGold, int currentStreak)
    {
        // With no gold collected yet, the left gold icon is hidden and the right one uses
        // icon_shop_gold01. Otherwise both icons show, and the right one switches to
        // Bonus_Gold_Icon.
        if(currentGold == 0)
        {
            labelGoldLeft.transform.parent.gameObject.SetActive(false);
            var spriteGoldRight = labelGoldRight.parent.GetComponent<UISprite>();
            spriteGoldRight.spriteName = "icon_shop_gold01";
            labelGoldRight.text = targetGold.ToString();
        }
        else
        {
            var spriteGoldRight = labelGoldRight.parent.GetComponent<UISprite>();
            spriteGoldRight.spriteName = "Bonus_Gold_Icon";
            labelGoldRight.text = targetGold.ToString();
            labelGoldLeft.transform.parent.gameObject.SetActive(true);
            labelGoldLeft.text = currentGold.ToString();
        }
        // The bar is scaled for a five-day streak; for example, a currentStreak of 3 gives a fill
        // of 3 / 5.0 = 0.6.
        spriteBar.fillAmount = currentStreak / 5.0f;
    }

    public void ScreenFlash(float speed)
    {
        // Flash the screen white
        StartCoroutine(DQUtils.FlashWidgetAlpha(new object[] { spriteScreenFlash, speed }));
    }

    public void SetClaimed(int index)
    {
        // A claimed slot shows the checkmark at full brightness.
        SetItemIcon(index, kCheckmarkSpriteName, false);
    }

    public void SetLocked(int index)
    {
        // Slot 4 shows a question mark while locked, and the other slots hide their state icon;
        // both cases are dimmed.
        if (index == 4)
        {
            SetItemIcon(index, "questionMark", true);
        }
        else
        {
            SetItemIcon(index, null, true);
        }
    }

    public void SetUnlocked(DailyRewardItemDef item, int index)
    {
        // The slot is first set dimmed with no icon, so the fade-in in UnlockCR starts from black.
        SetItemIcon(index, null, true);
        ButtonDailyReward button = itemButtons[index];
        StartCoroutine(UnlockCR(item, button, index));
    }

    /// <summary>
    /// Fades by scaling the RGB channels rather than alpha. Fading in raises each channel from 0 to
    /// 1 by deltaTime / fadeTime per frame, so a 0.5 s fade at 60 fps takes about 30 frames. The
    /// final assignment snaps the colour to exactly white or black, because the last step can
    /// overshoot.
    /// </summary>
    private IEnumerator FadeCR(UISprite sprite, float fadeTime, bool fadeIn)
    {
        if (fadeIn)
        {
            float opacity = 0;
            while (opacity < 1)
            {
                opacity += (Time.deltaTime / fadeTime);
                sprite.color = new Color(opacity, opacity, opacity);
                yield return null;
            }
            sprite.color = Color.white;
        }
        else
        {
            float opacity = 1;
            while (opacity > 0)
            {
                opacity -= (Time.deltaTime / fadeTime);
                sprite.color = new Color(opacity, opacity, opacity);
                yield return null;
            }
            sprite.color = Color.black;
        }
    }

    private IEnumerator UnlockCR(DailyRewardItemDef item, ButtonDailyReward button, int itemIndex)
    {
        // The steps run in order: a 0.5 s fade-in, a 0.2 s flash, the checkmark, and a 0.25 s
        // pause before any prize popup opens.
        yield return FadeCR(button.sprite, 0.5f, true);
        ScreenFlash(0.2f);
        SetClaimed(itemIndex);
        yield return new WaitForSeconds(0.25f);
        Action ShowPrizePopup = () =>
        {
            var prize = Game.MapM.GetPrizeDefByID(item.Id);
            PopupPrize popup = Game.PopupM.SetActivePopup(E.PopupList.Prize).GetComponent<PopupPrize>();
            popup.SetValue(prize, true);
        };

        // Slots 0 to 3 open the plain prize popup. Slot 4 opens the chest popup and, after the
        // chest is opened, fades every slot back out.
        if (itemIndex < 4)
        {
            ShowPrizePopup();
        }
        else
        {
            // Spawn Dailyprize.
            PopupDailyPrize chestPopup = Game.PopupM.SetActivePopup(E.PopupList.DailyPrize).GetComponent<PopupDailyPrize>();
            string itemIconName = "itemIcon_21";
            string chestIconName = "UI/WorldMap/cmpContainerChestTier4";
            Action onChestPostOpen = () =>
            {
                StartCoroutine(this.FadeOutButtons());
            };
            Action onChestPreOpen = () =>
            {
            };
            PrizeDef prize = Game.MapM.GetPrizeDefByID(item.Id);
            chestPopup.SetValue(
                prize,
                item.Name,
                itemIconName,
                chestIconName,
                onChestPostOpen,
                onChestPreOpen
                );
        }
    }

    private IEnumerator FadeOutButtons()
    {
        // Slots fade one after another. Each slot's state icon fades in parallel with its sprite,
        // the loop waits for the 0.75 s sprite fade, and then the slot is locked again. For slot
        // 4, the question mark that SetLocked sets is faded back in over 0.5 s, so the whole reset
        // takes about 5 × 0.75 + 0.5 = 4.25 s.
        for(int i = 0; i < 5; i++)
        {
            ButtonDailyReward button = itemButtons[i];
            StartCoroutine(FadeCR(button.stateIcon, 0.75f, false));
            yield return FadeCR(button.sprite, 0.75f, false);
            SetLocked(i);
            if (i == 4)
            {
                yield return FadeCR(button.stateIcon, 0.5f, true);
            }
        }
    }

    private void SetItemIcon(int index, string stateIconName, bool dimItem)
    {
        if (index >= 0 && index < itemButtons.Length)
        {
            ButtonDailyReward itemButton = itemButtons[index];
            // new Color() is all zeros, so a dimmed slot ends up opaque black once alpha is set to
            // 1. An undimmed slot is opaque white, which leaves the sprite's own colours showing.
            Color color = dimItem ? new Color() : new Color(1f, 1f, 1f);
            color.a = 1;
            itemButton.sprite.color = color;
            if (stateIconName == null)
            {
                itemButton.stateIcon.cachedGameObject.SetActive(false);
            }
            else
            {
                itemButton.stateIcon.cachedGameObject.SetActive(true);
                itemButton.stateIcon.spriteName = stateIconName;
                bool isClosedChest = (index == 4);
                // Slot 4 uses width 80 for any icon except the checkmark; every other case uses
                // 100.
                itemButton.stateIcon.width = (isClosedChest && stateIconName != kCheckmarkSpriteName) ? 80 : 100;
            }
        }
        else
        {
            Debug.LogError("[Daily Login] Item icon index out of range " + index + "/" + itemButtons.Length);
        }
    }

    public void SetStreakText(int loginCycle, int maxDays, string color)
    {
        // Days
        int daysRemaining = maxDays - loginCycle;
        // color is placed before the number as the opening colour tag that [-] closes. For
        // example, maxDays 5 and loginCycle 4 give 1 and the singular "day".
        string coloredDays = color + daysRemaining + "[-]";
        labelNextStreak.text = string.Format("Next streak in {0} {1}", coloredDays, (daysRemaining == 1) ? "day" : "days");
    }
}
