/*
 * Runs a three-chest prize pick. On first show, each chest gets a random prize from its own tier.
 * The chests then fly in, briefly reveal their prizes, gather at the center and spread back out
 * before the player may click one. Chest state lives in static fields, so awarded flags, prize ids
 * and the planned award order survive closing and reopening the popup, while Awake rebinds each
 * Chest to fresh scene objects. Init must follow Awake: its first call rolls prizes and the award
 * order, and later calls restore awarded chests and price the rest. Update turns a click into a
 * tier swap and then AwardChest, free for the first pick and paid in Epic currency afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupFountain : MonoBehaviour {

    #region Variables

    private Transform _transform;
    private Transform _spawnPos;
    private Transform _centerPos;
    private Transform _container;

    private Transform _chooseOneLabel;
    private UILabel _labelSub;

    private Transform _parentChests;
    private Transform _buttonClose;
    /// <summary>
    /// Gate read by Update. It is cleared as soon as a chest is clicked, and set again at the end
    /// of the intro sequence, on the repeat path of Init and after an award popup closes.
    /// </summary>
    private bool canInteractWithChests;

    /// <summary>
    /// Drives chest movement and scale in ShowChestsCR, sampled with t from 0 to 1 and passed to
    /// Utils.LerpUnClamped.
    /// </summary>
    public AnimationCurve animCurve;
    /// <summary>
    /// Drives the rise and fall of prize sprites in ShowChestsCR and ShowPrize.
    /// </summary>
    public AnimationCurve prizeAnimCurve;
    public SpriteRenderer fairyGirlRenderer;

    private Camera uiCamera;
    /// <summary>
    /// Static, so the Chest objects and their _awarded and _prizeId values outlive any one instance
    /// of the popup.
    /// </summary>
    public static Chest[] chests;
    /// <summary>
    /// Index ranges of this table form the tiers in GetRandTierPrize; tierIdRange checks the same
    /// ids by value.
    /// </summary>
    public static int[] chestPrizeIds;

    /// <summary>
    /// Entry k is the tier whose prize is handed out on pick k+1, whichever chest is clicked.
    /// </summary>
    public static int[] orderOfChestsToAward;
    /// <summary>
    /// Once true, Init skips rolling and the intro animation and shows the current state instead.
    /// </summary>
    public static bool shownOnceInHub;

    public static bool paidForAnotherChest;
    #endregion

    #region Accessors

    /// <summary>
    /// Counts chests not yet awarded, for example 2 after one pick out of three. The value 3 marks
    /// the free first pick, 2 the firstChestCost pick and anything lower the secondChestCost pick.
    /// </summary>
    public static int chestsLeft
    {
        get
        {
            int total = 0;
            foreach(Chest c in chests)
            {
                total += (c._awarded == false) ? 1 : 0;
            }
            return total;
        }
    }
    #endregion

    #region Awake

    private void Awake()
    {
        // Registers the effect that ShowChestsCR later fetches by the same name with
        // Game.GetEffect.
        Game.AddEffectPrefabToDic("fxPetAppear");

        // Update uses this camera to turn the mouse position into world space for the collider
        // test.
        uiCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        _transform = transform;
        _spawnPos = _transform.Find("spawnPos");
        _centerPos = _transform.Find("centerPos");
        _container = _transform.Find("container");
        _buttonClose = _container.Find("buttonClose");

        _chooseOneLabel = _container.Find("ChooseTitle");
        _labelSub = _chooseOneLabel.Find("labelsub").GetComponent<UILabel>();

        _parentChests = _container.Find("parentChests");
        fairyGirlRenderer = _parentChests.Find("spriteGirl").GetComponent<SpriteRenderer>();

        // Chests and the prize table are created together and only when absent, so reopening keeps
        // the earlier prizes and awarded flags.
        if(chests == null || chests.Length == 0)
        {
            chests = new Chest[3];
            for (int i = 0; i < chests.Length ; i++)
            {
                chests[i] = new Chest();
            }
            chestPrizeIds = new int[] { 281, 282, 283, 284, 285, 286, 287, 288, 289, 290, 291, 292, 293, 294, 295, 296, 297, 298, 299, 300, 301, 302 };
        }
        // Runs every Awake because the persistent Chest objects must point at this instance's
        // transforms; chest i binds to child "chest" + i.
        for(int i = 0; i < chests.Length ; i++)
        {
            chests[i]._chestId = i;
            chests[i]._transform = _parentChests.Find("chest" + i);
            chests[i]._prizeT =     chests[i]._transform.Find("spritePrize");
            chests[i]._shine =      chests[i]._prizeT.Find("Shine");
            chests[i]._price =      chests[i]._transform.Find("price");

            // Prices stay hidden until Init's repeat path or ShowRemainingPrices turns them on.
            chests[i]._price.gameObject.SetActive(false);
            // Inactive children are included, so ZeroOutSortingOrder and ResetSortingOrder reach
            // every shine sprite even while the shine is hidden.
            chests[i]._spriteRenderersShine =      chests[i]._shine.GetComponentsInChildren<SpriteRenderer>(true);
            chests[i]._prizeAmount =               chests[i]._prizeT.Find("amount").GetComponent<UILabel>();
            chests[i]._chestPrice =                chests[i]._price.GetComponent<UILabel>();

            chests[i]._shine.gameObject.SetActive(false);
            chests[i]._prizeT.gameObject.SetActive(false);

            chests[i]._spriteRenderer =       chests[i]._transform.Find("spriteBG")       .GetComponent<SpriteRenderer>();
            chests[i]._spriteRendererPrize =  chests[i]._transform.Find("spritePrize")    .GetComponent<SpriteRenderer>();

            // The resting prize scale and the chest's home position are the animation targets used
            // later.
            chests[i]._origPrizeScale =          chests[i]._prizeT.localScale;
            chests[i]._homeSpot =                chests[i]._transform.localPosition;
            chests[i]._animator =                chests[i]._transform.Find("spriteBG")        .GetComponent<Animator>();
            chests[i]._collider =                chests[i]._transform.GetComponent<Collider2D>();
        }
        Game.SoundM.Play2DSound(E.SoundList.UIAchievementComplete);
    }

    #endregion

    #region Init
    public void Init()
    {
        if(!shownOnceInHub)
        {
            //assign the prizes & set all the chests to not be awarded
            for (int i = 0; i < chests.Length; i++)
            {
                // The tier equals the chest index, so chest 0 holds a tier 0 prize, chest 1 tier 1
                // and chest 2 tier 2.
                chests[i]._prizeId = GetRandTierPrize(i);
                chests[i]._awarded = false;
            }
            ////set the flag that we're not canInteractWithChests
            canInteractWithChests = false;
            _chooseOneLabel.gameObject.SetActive(false);
            ////set all the  icons for each chest
            ResetPrizeSprites();
            ////show the chests!
            ShowChests();

            shownOnceInHub = true;


            orderOfChestsToAward = new int[3];
            List<int[]> choices = new List<int[]>();

            choices.Add(GameDetails.fountainChance1);
            choices.Add(GameDetails.fountainChance2);
            choices.Add(GameDetails.fountainChance3);
            choices.Add(GameDetails.fountainChance4);
            choices.Add(GameDetails.fountainChance5);
            choices.Add(GameDetails.fountainChance6);

            // The result indexes the choices list, so it has to fall within its six entries. Each
            // pattern needs at least three tiers.
            int choice = Utils.GetWeightedChoice(GameDetails.fountainChoices, GameDetails.fountainChances);

            orderOfChestsToAward[0] = choices[choice][0];
            orderOfChestsToAward[1] = choices[choice][1];
            orderOfChestsToAward[2] = choices[choice][2];
		}
        else
        {
            // Repeat path: no animation. Awarded chests reopen to show their prize, the others
            // glow and show their price, and picking is allowed at once.
            _chooseOneLabel.gameObject.SetActive(true);
            _labelSub.text = "You may choose another!";

            ResetPrizeSprites();
            ////show the chests! but which ones to show?
            foreach (Chest chest in chests)
            {
                if(chest._awarded)
                {
                    StartCoroutine(ShowPrize(chest));
                    continue;
                }
                else
                {
                    chest._animator.Play("shimmerAndGlow");
                    chest._price.gameObject.SetActive(true);
                }
            }
            _buttonClose.gameObject.SetActive(true);
            canInteractWithChests = true;
        }
    }
    #endregion

    #region RandomPrizesStuff
    /// <summary>
    /// Returns one prize id from the tier's slice of chestPrizeIds. Tier 0 uses indices 0–3, tier 1
    /// uses 4–7, and tier 2 uses 8–17 or 18–21 depending on a roll.
    /// </summary>
    private int GetRandTierPrize(int tier)
    {
        int[] ids;
        switch (tier)
        {
            case 0:
                ids = new int[] { chestPrizeIds[0], chestPrizeIds[1], chestPrizeIds[2], chestPrizeIds[3] };
                break;
            case 1:
                ids = new int[] { chestPrizeIds[4], chestPrizeIds[5], chestPrizeIds[6], chestPrizeIds[7] };
                break;
            case 2:
                // Range with int arguments excludes the upper bound, so the roll is 1..100. A
                // firstLegendaryChance of 10 lets rolls 1–9 through, a 9% chance.
                int legendaryRoll = UnityEngine.Random.Range(1, 101);
                if(legendaryRoll < GameDetails.firstLegendaryChance)
                {
                    ids = new int[] { chestPrizeIds[8], chestPrizeIds[9], chestPrizeIds[10], chestPrizeIds[11], chestPrizeIds[12], chestPrizeIds[13], chestPrizeIds[14], chestPrizeIds[15], chestPrizeIds[16], chestPrizeIds[17] };
                }
                else
                {
                    //no chance at a legendary
                    ids = new int[] { chestPrizeIds[18], chestPrizeIds[19], chestPrizeIds[20], chestPrizeIds[21] };
                }
                break;
            default:
                ids = new int[] { chestPrizeIds[0], chestPrizeIds[1], chestPrizeIds[2], chestPrizeIds[3] };
                break;
        }
        // Shuffles with a seed taken from the whole seconds of Time.time, then takes the first id.
        Utils.ShuffleArray(ids, (int)Time.time);
        return ids[0];
    }

    /// <summary>
    /// Rebuilds _prizeDef, the sprite, the amount label and the price text from each _prizeId. It
    /// must run after any id change before _prizeDef is read.
    /// </summary>
    private void ResetPrizeSprites()
    {
        foreach(Chest chest in chests)
        {
            chest._prizeDef = Game.MapM.GetPrizeDefByID(chest._prizeId);
            UIAtlas atlas = PopupDungeonReward.GetPrizeSpriteAtlas(chest._prizeDef);
            string spriteName = PopupDungeonReward.GetPrizeSpriteName(chest._prizeDef);
            chest._spriteRendererPrize.sprite = Utils.ExtractSpriteFromAtlas(atlas, spriteName);
            // Quantity wins when above 1. Currency-like prize types show prizeValue instead, and
            // other prizes clear and hide the label.
            if (chest._prizeDef.quantity > 1)
                chest._prizeAmount.text = "x" + chest._prizeDef.quantity;
            else if (chest._prizeDef.prizeType == PrizeTypes.EpicCoins || chest._prizeDef.prizeType == PrizeTypes.PetOrbs || chest._prizeDef.prizeType == PrizeTypes.ChallengeTickets || chest._prizeDef.prizeType == PrizeTypes.DungeonMap)
                chest._prizeAmount.text = "x" + chest._prizeDef.prizeValue;
            else
            {
                chest._prizeAmount.text = string.Empty;
                chest._prizeAmount.gameObject.SetActive(false);
            }
            // With 2 chests left the label shows firstChestCost; otherwise it shows
            // secondChestCost, matching what OpenAnotherChest charges.
            if(chestsLeft == 2)
                chest._chestPrice.text = GameDetails.firstChestCost.ToString();
            else
                chest._chestPrice.text = GameDetails.secondChestCost.ToString();

        }
    }

    /// <summary>
    /// Permutes the current prize ids among the chests and then refreshes their defs and sprites.
    /// </summary>
    private void ShuffleItemsInChest()
    {
        int[] prizes = new int[chests.Length];
        for (int i = 0; i < chests.Length; i++)
        {
            prizes[i] = chests[i]._prizeId;
        }
        Utils.ShuffleArray(prizes, (int)Time.time);
        for (int i = 0; i < chests.Length; i++)
        {
            chests[i]._prizeId = prizes[i];
        }

        ResetPrizeSprites();
    }

    /// <summary>
    /// prizeIds needs at least chests.Length entries. Only ids change here, so ResetPrizeSprites
    /// must follow before _prizeDef is used.
    /// </summary>
    public void SetNewPrizes(int[] prizeIds)
    {
        for (int i = 0; i < chests.Length; i++)
        {
            chests[i]._prizeId = prizeIds[i];
        }
    }
    #endregion

    #region AnimationsAndEffects
    private void ShowChests()
    {
        StartCoroutine(ShowChestsCR());
    }

    /// <summary>
    /// Intro sequence: fly out from spawnPos and grow, reveal prizes, hold, hide them, gather at
    /// centerPos with an effect, spread home, then enable picking.
    /// </summary>
    private IEnumerator ShowChestsCR()
    {
        for(int i = 0; i < chests.Length; i ++)
        {
            chests[i]._transform.localPosition = _spawnPos.localPosition;
            chests[i]._transform.localScale = Vector2.zero;
        }

        float t = 0f;
        float speed = 2f;

        // t advances speed units per second and is clamped to 1, so the last frame lands exactly
        // on the curve's end. Speed 2 takes about half a second.
        while(t < 1f)
        {
	    		t += Time.deltaTime * speed;
            if (t > 1f)
                t = 1f;

            for(int i = 0; i < chests.Length; i ++)
            {
                chests[i]._transform.localPosition = Utils.LerpUnClamped(_spawnPos.localPosition, chests[i]._homeSpot, animCurve.Evaluate(t));
                chests[i]._transform.localScale = Utils.LerpUnClamped(Vector3.zero, Vector3.one, animCurve.Evaluate(t));
            }

            yield return null;
        }

        foreach(Chest chest in chests)
        {
            chest._animator.Play("openChest");
            chest._prizeT.gameObject.SetActive(true);
        }

        t = 0f;
        speed = 3f;

        while (t < 1f)
        {
            t += Time.deltaTime * speed;
            if (t > 1f)
                t = 1f;

            for (int i = 0; i < chests.Length; i++)
            {
                // Prizes move from 5 to 50 units above the chest's position, shifted 6 units left,
                // while scaling from zero to their resting scale.
                chests[i]._prizeT.localPosition = Utils.LerpUnClamped(chests[i]._transform.position + Vector3.up * 5f - Vector3.right*6, chests[i]._transform.position + Vector3.up * 50f - Vector3.right * 6, prizeAnimCurve.Evaluate(t));
                chests[i]._prizeT.localScale = Utils.LerpUnClamped(Vector3.zero, chests[i]._origPrizeScale, prizeAnimCurve.Evaluate(t));
            }

            yield return null;
        }

        // Holds the revealed prizes for one second before they sink back.
        yield return new WaitForSeconds(1.0f);
        
        t = 0f;
        speed = 3f;

        while (t < 1f)
        {
            t += Time.deltaTime * speed;
            if (t > 1f)
                t = 1f;

            for (int i = 0; i < chests.Length; i++)
            {
                chests[i]._prizeT.localPosition = Utils.LerpUnClamped(chests[i]._transform.position + Vector3.up * 50f - Vector3.right*6, chests[i]._transform.position + Vector3.up * 5f - Vector3.right * 6, prizeAnimCurve.Evaluate(t));
                chests[i]._prizeT.localScale = Utils.LerpUnClamped(chests[i]._origPrizeScale, Vector3.zero, prizeAnimCurve.Evaluate(t));
            }

            yield return null;
        }

        foreach(Chest chest in chests)
        {
            chest._animator.Play("chestClose");
            chest._prizeT.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.5f);
        t = 0f;
        speed = 3f;

        while (t < 1f)
        {
            t += Time.deltaTime * speed;
            if (t > 1f)
                t = 1f;

            for (int i = 0; i < chests.Length; i++)
            {
                chests[i]._transform.localPosition = Utils.LerpUnClamped(chests[i]._homeSpot, _centerPos.localPosition, animCurve.Evaluate(t));
                // The clamp makes t exactly 1 on the final frame, so the shimmer animation starts
                // once, as the chests arrive at the center.
                if(t == 1)
                    chests[i]._animator.Play("shimmerChest");
            }

            yield return null;
        }

        ////Show FX
        GameObject fx = Game.GetEffect("fxPetAppear", chests[0]._transform.localPosition, Quaternion.identity);
        // Passing false keeps local values, so the following position and scale are relative to
        // the first chest.
        fx.transform.SetParent(chests[0]._transform, false);
        fx.transform.localPosition = Vector3.zero + Vector3.right*2.1f;
        fx.transform.localScale = new Vector3(50f, 50f, 1);
        // Sits between the orders ResetSortingOrder gives the fairy (999) and the chest
        // backgrounds (1005).
        fx.GetComponentInChildren<SpriteRenderer>().sortingOrder = 1001;

        Game.SoundM.Play2DSound(E.SoundList.PlayerSpellAura);

        yield return new WaitForSeconds(1.0f);

        t = 0f;
        speed = 3f;

        while (t < 1f)
        {
            t += Time.deltaTime * speed;
            if (t > 1f)
                t = 1f;

            for (int i = 0; i < chests.Length; i++)
            {
                // The return trip uses plain linear interpolation rather than animCurve.
                chests[i]._transform.localPosition = Vector3.Lerp(_centerPos.localPosition, chests[i]._homeSpot, t);
                if (t == 1)
                    chests[i]._animator.Play("shimmerAndGlow");
            }

            yield return null;
        }

        _chooseOneLabel.gameObject.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        // Clicks made during the intro are ignored until this point.
        canInteractWithChests = true;
    }

    #endregion

    #region Update
    private void Update()
    {
        if (canInteractWithChests)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mousePos = uiCamera.ScreenToWorldPoint(Input.mousePosition);
                
                foreach (Chest chest in chests)
                {
                    // Matching z to the collider's center lets the bounds test depend only on x
                    // and y.
                    mousePos.z = chest._collider.bounds.center.z;
                    
                    if (chest._collider.bounds.Contains(mousePos) && !chest._awarded)
                    {
                        // Blocks further picks while this one is handled.
                        canInteractWithChests = false;
                            // With 3 chests left, this is the free first pick; it is also reported
                            // as fountain use.
                            if(chestsLeft == 3)
                            {
                                //Chance to shuffle up before award
                                ServerManager.ReportMetric(E.MetricType.FountainUsed, 1);

                                // Swapping moves the planned tier's prize into the clicked chest.
                                // For example, with an order of {2,0,1}, clicking chest 0 first
                                // swaps with the chest holding a tier 2 id.
                                Chest newChest = GetChestOfTier(orderOfChestsToAward[0]);
                                if (newChest != null)
                                {
                                    SwapChestContents(chest, newChest);
                                }
                                StartCoroutine(AwardChest(chest));
                            }
                            else if(chestsLeft == 2)
                            {
                                // The swap happens before OpenAnotherChest checks the balance, so
                                // it stands even when the player cannot pay.
                                Chest newChest = GetChestOfTier(orderOfChestsToAward[1]);
                                if (newChest != null)
                                    SwapChestContents(chest, newChest);
                                OpenAnotherChest(chest);
                            }
                            else
                            {
                                Chest newChest = GetChestOfTier(orderOfChestsToAward[2]);
                                if (newChest != null)
                                    SwapChestContents(chest, newChest);
                                OpenAnotherChest(chest);
                            }
                     }
                    // Runs on every iteration, so after a swap the defs and sprites already match
                    // the new ids in the same frame, before AwardChest reads _prizeDef.
                    ResetPrizeSprites();
                }
            }
        }

    }

    #endregion

    #region Shuffling

    /// <summary>
    /// Swaps ids only; _prizeDef stays stale until ResetPrizeSprites runs.
    /// </summary>
    private void SwapChestContents(Chest a, Chest b)
    {
        int _id = a._prizeId;
        a._prizeId = b._prizeId;
        b._prizeId = _id;
    }

    /// <summary>
    /// These ranges equal the default chestPrizeIds table split by index (281–284 is indices 0–3,
    /// and so on), so the two must change together. Tier 2 spans both of its sets.
    /// </summary>
    private bool tierIdRange(int tier, int id)
    {
        switch(tier)
        {
            case 0:
                return id >= 281 && id <= 284;
            case 1:
                return id >= 285 && id <= 288;
            case 2:
                return id >= 289 && id <= 302;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns the first unawarded chest whose current prize falls in the tier, or null, in which
    /// case the clicked chest keeps its own prize.
    /// </summary>
    private Chest GetChestOfTier(int tier)
    {
        foreach(Chest c in chests)
        {
            if(tierIdRange(tier, c._prizeDef.id) && c._awarded == false )
            {
                return c;
            }
        }
        return null;
    }

    #endregion

    #region AwardChests

    /// <summary>
    /// Opens one chest and raises its prize, like the intro reveal, but leaves the prize up.
    /// </summary>
    private IEnumerator ShowPrize(Chest chest)
    {
        chest._animator.Play("openChest");
        chest._prizeT.gameObject.SetActive(true);
        chest._shine.gameObject.SetActive(true);
        chest._price.gameObject.SetActive(false);
        // The amount label comes back only if ResetPrizeSprites gave it text.
        if(chest._prizeAmount.text != string.Empty)
            chest._prizeAmount.gameObject.SetActive(true);

        
        float t = 0f;
        float speed = 3f;

        while (t < 1f)
        {
            t += Time.deltaTime * speed;
            if (t > 1f)
                t = 1f;

            for (int i = 0; i < chests.Length; i++)
            {
                chest._prizeT.localPosition = Utils.LerpUnClamped(chest._transform.position + Vector3.up * 5f - Vector3.right*6, chest._transform.position + Vector3.up * 50f - Vector3.right * 6, prizeAnimCurve.Evaluate(t));
                chest._prizeT.localScale = Utils.LerpUnClamped(Vector3.zero, chests[i]._origPrizeScale, prizeAnimCurve.Evaluate(t));
            }

            yield return null;
        }
    }

    /// <summary>
    /// Flow: reveal, wait 0.7 s, lower the fountain's sorting orders, award the prize, wait for the
    /// prize popup to be destroyed, then restore the orders and allow another pick.
    /// </summary>
    private IEnumerator AwardChest(Chest chest)
    {
        StartCoroutine(ShowPrize(chest));
        Game.SoundM.Play2DSound(E.SoundList.GoldPickup);
        //bring up the prize popup
        yield return new WaitForSeconds(0.7f);
        
        ZeroOutSortingOrder();

        // Marked awarded before ResetPrizeSprites so chestsLeft has already dropped and the
        // remaining prices show the next cost.
        chest._awarded = true;
		ResetPrizeSprites();

        PopupPrize popup = Game.PopupM.SetActivePopup(E.PopupList.Prize).GetComponent<PopupPrize>();
        popup.SetValue(chest._prizeDef, true);
        Game.AwardPrize(chest._prizeDef.id);
        // Unity's equality treats a destroyed popup as null, which ends the wait.
        while(popup != null)
            yield return null;
            
        ResetSortingOrder();

        ShowRemainingPrices();
        _buttonClose.gameObject.SetActive(true);
        _labelSub.text = "You may choose another!";
        //picking is allowed again; the chestsLeft check below closes the fountain when none are left
        canInteractWithChests = true;

        // After the third pick, the access flag is cleared and the fountain popup removed.
        if (chestsLeft == 0)
        {
            FountainAccess.chestsLeft = false;
            //Close the fountain!
            Game.PopupM.RemoveActivePopup();
        }
    }

    private void ShowRemainingPrices()
    {
        foreach(Chest _chest in chests)
        {
            if(_chest._awarded == false)
                _chest._price.gameObject.SetActive(true);
        }
    }

    public void OpenAnotherChest(Chest chest)
    {
        // Same cost rule as the price label: 2 chests left costs firstChestCost, 1 left costs
        // secondChestCost.
        int cost = (chestsLeft == 2) ? GameDetails.firstChestCost : GameDetails.secondChestCost;
        bool canAfford = Game.PlayerM.HasCurrency(E.Currency.Epic, cost);
        if (canAfford)
        {
            ServerManager.ReportMetric(E.MetricType.FountainChestsBought, cost);
            Game.PlayerM.DecreaseCurrency(E.Currency.Epic, cost);
            paidForAnotherChest = true;
            StartCoroutine(AwardChest(chest));
        }
        else
        {
            // On failure the remaining prices turn red and the subtitle explains why; no currency
            // is taken.
            Game.SoundM.Play2DSound(E.SoundList.PlayerDamage);
            foreach (Chest _chest in chests)
            {
                if (!_chest._awarded)
                    _chest._chestPrice.color = Color.red;
            }
            _labelSub.text = "Not enough coins, Sorry.";
        }
    }
    #endregion

    #region SortingGarbageThatDoesNotNeededToBeThere

    /// <summary>
    /// Drops fountain sprites to order 0 and hides prices and amounts while the prize popup is
    /// shown.
    /// </summary>
    private void ZeroOutSortingOrder()
    {
        fairyGirlRenderer.sortingOrder = 0;
        foreach (Chest c in chests)
        {
            foreach(SpriteRenderer sr in c._spriteRenderersShine)
            sr.sortingOrder = 0;
            c._prizeAmount.gameObject.SetActive(false);
            c._price.gameObject.SetActive(false);
            c._spriteRenderer.sortingOrder = 0;
            c._spriteRendererPrize.sortingOrder = 0;
        }
    }

    /// <summary>
    /// Restores the layering (fairy 999, background 1005, shine 1006, prize 1007) and shows prices
    /// for unawarded chests and amounts for awarded ones.
    /// </summary>
    private void ResetSortingOrder()
    {
        fairyGirlRenderer.sortingOrder = 999;
        foreach (Chest c in chests)
        {
            c._spriteRenderer.sortingOrder = 1005;
            foreach(SpriteRenderer sr in c._spriteRenderersShine)
            sr.sortingOrder = 1006;
            if (!c._awarded)
                c._price.gameObject.SetActive(true);
            if(c._awarded)
                c._prizeAmount.gameObject.SetActive(true);
            c._spriteRendererPrize.sortingOrder = 1007;
        }
    }
    #endregion

    #region Chest
    /// <summary>
    /// Per-chest record. Scene references are rebound in each Awake, while _prizeId, _prizeDef and
    /// _awarded persist through the static array.
    /// </summary>
    public class Chest
    {
        public int _chestId;
        public Transform _transform;
        public Transform _prizeT;
        public Transform _shine;
        public Transform _price;
        public Vector2 _homeSpot;
        public SpriteRenderer _spriteRenderer;
        public SpriteRenderer _spriteRendererPrize;
        public SpriteRenderer[] _spriteRenderersShine;
        public UILabel _prizeAmount;
        public UILabel _chestPrice;
        public Collider2D _collider;
        public Animator _animator;
        public Vector2 _origPrizeScale;
        public bool _awarded;
        /// <summary>
        /// Matches _prizeId only after ResetPrizeSprites.
        /// </summary>
        public PrizeDef _prizeDef;
        public int _prizeId;
    }
    #endregion

}
