/*
 * A chest-opening popup for a prize. SetValue loads the chest prefab under the background, stores
 * the prize and callbacks, and draws a random number of clicks needed to open it. Update counts
 * mouse clicks, playing a shake tween and a hit sound for each, and once enough clicks land it
 * starts ScreenFlash. That coroutine flashes, calls the pre-open callback, opens the chest, calls
 * the post-open callback, and then runs AwardPrize, which waits for one more click before swapping
 * this popup for the regular prize popup. SetValue must run before Update, because Update reads
 * the tween and the counters that SetValue sets.
 */
using System.Collections;
using UnityEngine;
using System;

public class PopupDailyPrize : NGUIPopup
{
    private UIWidget containerBG;
    private UILabel labelPrize;
    private UILabel labelClaimPrize;
    private UISprite spriteFlash;
    private UISprite spritePrize;
    private GameObject chestSparkle;

    private Transform spriteChest;
    private TweenRotation spriteChestClosed;
    /// <summary>
    /// Random.Range(3, 6) with ints gives 3, 4 or 5 clicks, and currClicks counts up to that value.
    /// </summary>
    private int clicksToOpen;
    private int currClicks;

    private bool prizeAwarded;
    /// <summary>
    /// Set once the opening sequence has started, so Update starts ScreenFlash only once.
    /// </summary>
    private bool chestOpened;

    private PrizeDef prizeDef;

    [Designer()]
    public E.SoundList chestHitSound;
    public E.SoundList chestOpenSound;

    private Action onChestPostOpen;
    private Action onChestPreOpen;

    public PopupDailyPrize()
    {
    }

    public override void Awake()
    {
        base.Awake();
        this.containerBG = base.transform.FindChild("containerBG").GetComponent<UIWidget>();
        this.spriteFlash = base.transform.FindChild("spriteFlash").GetComponent<UISprite>();
        this.spritePrize = this.containerBG.transform.FindChild("spritePrize").gameObject.GetComponent<UISprite>();
        this.labelPrize = this.containerBG.transform.FindChild("labelPrize").GetComponent<UILabel>();
        this.labelClaimPrize = this.containerBG.transform.FindChild("labelClaimPrize").GetComponent<UILabel>();
    }

    private void Update()
    {
        // Each press plays the closed-chest rotation forward and hides the sparkle. The finish
        // handler added in SetValue plays the rotation back and shows the sparkle again.
        if (this.currClicks < this.clicksToOpen && Input.GetMouseButtonDown(0))
        {
            this.spriteChestClosed.PlayForward();
            this.currClicks += 1;
            this.chestSparkle.SetActive(false);
            Game.SoundM.Play2DSound(chestHitSound, 1, 1);
        }
        else if (this.currClicks >= this.clicksToOpen && !this.chestOpened)
        {
            // This runs on the frame after the last counted click, because the first branch stops
            // matching once currClicks reaches clicksToOpen.
            this.chestOpened = true;
            StartCoroutine(ScreenFlash());
        }
    }

    /// <summary>
    /// Sets up Daily Prize Popup.
    /// </summary>
    /// <param name="prize">Prize to be awarded</param>
    /// <param name="prizeText">Description of the prize</param>
    /// <param name="prizeIconName">Sprite for the prize</param>
    /// <param name="chestIconName">PreFab of the container</param>
    /// <param name="onChestPreOpen">Lambda executed before the chest is opened</param>
    /// <param name="onChestPostOpen">Lambda executed after the chest is opened</param>
    public void SetValue(PrizeDef prize, string prizeText, string prizeIconName, string chestIconName, Action onChestPostOpen, Action onChestPreOpen)
    {
        this.clicksToOpen = UnityEngine.Random.Range(3, 6);
        this.onChestPostOpen +=  onChestPostOpen;
        this.onChestPreOpen += onChestPreOpen;
        this.prizeDef = prize;
        this.labelPrize.text = prizeText;
        this.spritePrize.spriteName = prizeIconName;
        // The prize sprite stays hidden until OpenChest reveals it.
        this.spritePrize.gameObject.SetActive(false);

        GameObject spriteChestIcon = (GameObject)Resources.Load(chestIconName);
        this.spriteChest = NGUITools.AddChild(this.containerBG.gameObject, spriteChestIcon).transform;
        // AddChild resets the new child's local position, so the prefab's own offset is copied
        // back onto it.
        this.spriteChest.localPosition = spriteChestIcon.transform.localPosition;
        this.spriteChestClosed = this.spriteChest.FindChild("chestClosed").GetComponent<TweenRotation>();
        this.chestSparkle = this.spriteChest.FindChild("chestSparkle").gameObject;
        // After each shake, the tween is reversed, the rotation is reset to identity and the
        // sparkle is shown until the next click hides it.
        this.spriteChestClosed.AddOnFinished(delegate
        {
            spriteChestClosed.PlayReverse();
            spriteChestClosed.transform.localRotation = Quaternion.identity;
            chestSparkle.SetActive(true);
        });
        this.spriteFlash.gameObject.SetActive(false);

        //Sounds
        this.chestHitSound = E.SoundList.PlayerBluntHit;
        this.chestOpenSound = E.SoundList.PlayerPickUpChest;
        Game.SoundM.Play2DSound(E.SoundList.ItemAppeared, 1, 1);
    }

    private IEnumerator AwardPrize()
    {
        yield return new WaitForSeconds(1.0f);
        // Clicks made during the first second after the chest opens are ignored.
        while (!this.prizeAwarded)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // This popup is hidden and removed before the prize popup is shown; setting
                // prizeAwarded ends the loop after one more frame.
                gameObject.SetActive(false);
                Game.PopupM.RemoveActivePopup(false);
                PopupPrize popup = Game.PopupM.SetActivePopup(E.PopupList.Prize).GetComponent<PopupPrize>();
                popup.SetValue(this.prizeDef, false);
                this.prizeAwarded = true;
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }
    }

    private void OpenChest()
    {
        this.spriteFlash.gameObject.SetActive(true);
        this.spritePrize.gameObject.SetActive(true);
        this.spriteChest.FindChild("chestClosed").gameObject.SetActive(false);
        this.spriteChest.FindChild("chestBottom").gameObject.SetActive(true);
        this.spriteChest.FindChild("chestMid").gameObject.SetActive(true);
        this.spriteChest.FindChild("chestTop").gameObject.SetActive(true);
        GameObject sparkle = this.spriteChest.FindChild("spriteShine").gameObject;
        sparkle.SetActive(true);
        TweenScale tweenScale = sparkle.GetComponent<TweenScale>();
        // The shine tween is limited to scaling between 5 and 5.1.
        tweenScale.from = new Vector3(5, 5, 1);
        tweenScale.to = new Vector3(5.1f, 5.1f, 1);
        this.chestSparkle.SetActive(false);
        this.labelClaimPrize.gameObject.SetActive(false);
        this.chestOpened = true;
    }

    private IEnumerator ScreenFlash()
    {
        // The flash is started without waiting for it to finish, and the chest opens 0.5 s after
        // the flash begins.
        StartCoroutine(DQUtils.FlashWidgetAlpha(new object[] { this.spriteFlash, 0.5f }));
        if (this.onChestPreOpen != null)
        {
            onChestPreOpen();
        }
        yield return new WaitForSeconds(0.5f);
        OpenChest();
        Game.SoundM.Play2DSound(this.chestOpenSound, 1, 1);
        yield return new WaitForSeconds(1.5f);
        if (this.onChestPostOpen != null)
        {
            onChestPostOpen();
        }
        yield return StartCoroutine(AwardPrize());
        this.spritePrize.gameObject.SetActive(true);
    }
}
