/*
 * Tracks the current player's live run state (stamina as health, magic as mana, run gold and epic
 * coins, combo, cooldowns, status effects and position) and links it to the saved PlayerDef that
 * CurPlayer fetches from SaveDataManager by CurPlayerIndex. Tick isn't a Unity message, so it runs
 * only when called; it advances everything by Game.Clock.deltaTime, flushes batched currency and
 * damage labels, and moves the player toward targetPos. Run currency passes from the totaled
 * accumulators into gold and currencyEpicCoins in Tick, and reaches the save only through
 * GiveCurrency. TakeDamage resolves hits through negation, dodge, block, defense and ailments. At
 * zero stamina, GameOver starts DeathSlowdown, which tries a revive, may offer an ad, and
 * otherwise runs GameOverWipe.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Analytics;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Added to the base MaxHP of 20 for each level above 1 in Init, so a level 5 player starts
    /// with 20 + 4 * 5 = 40 MaxHP.
    /// </summary>
    [NonSerialized]
    private int hpPerLevel = 5;
    /// <summary>
    /// Added to the base MaxMana of 10 for each level above 1 in Init, so level 5 gives 10 + 4 * 2
    /// = 18.
    /// </summary>
    [NonSerialized]
    private int mpPerLevel = 2;
    /// <summary>
    /// Damage of each poison tick in Tick; it is sent as Poison type, so it skips negation, dodge,
    /// block and defense, and TakeDamage keeps it from taking stamina below 0.1.
    /// </summary>
    [NonSerialized]
    private float poisonDamage = 1;
    /// <summary>
    /// Seconds that each combo increment reopens the combo window to; ComboCheck ends the combo
    /// when comboTimer runs down to zero.
    /// </summary>
    [NonSerialized]
    private float comboTimerReset = 0.25f;
    /// <summary>
    /// Cap on the Defense fraction in TakeDamage: Defense 1.5 still removes only 90%, so a 10
    /// damage hit lands as 1.
    /// </summary>
    [NonSerialized]
    private float maxDefenseThreshold = 0.9f;
    /// <summary>
    /// Resting height of the player; SpawnPlayer sets targetPos to its y, and Tick raises the
    /// player toward it while atSpawn is false.
    /// </summary>
    [NonSerialized]
    private Vector3 spawnPos = Vector3.up * 0.5f;
    /// <summary>
    /// Lowest y that KnockBack pushes the player to.
    /// </summary>
    [NonSerialized]
    private Vector3 knockbackPos = Vector3.up * 0.25f;

    [NonSerialized]
    public float distanceFactor = 2;
    /// <summary>
    /// Skill points added to the saved player for each level gained in ModifyXP.
    /// </summary>
    [NonSerialized]
    public int skillPointsLevel = 3;
    /// <summary>
    /// Multiplier on the per-second upward Translate that Tick applies while the player is short of
    /// targetPos; SetTargetPos sets it together with targetPos.
    /// </summary>
    [NonSerialized]
    private float targetPosSpeed = 1f;
    /// <summary>
    /// Height the player walks up to; AtTargetPosition compares it with the transform's y.
    /// </summary>
    [NonSerialized]
    private float targetPos;
    [NonSerialized]
    public int score;
    [NonSerialized]
    public int reviveCount;
    [NonSerialized]
    public float distance;
    /// <summary>
    /// Current health; Init fills it to MaxHP, and a value at or below zero in TakeDamage triggers
    /// GameOver.
    /// </summary>
    [NonSerialized]
    public float stamina;
    [NonSerialized]
    public float magic;

    public bool useRelativeSpeed = true;

    /// <summary>
    /// Backing field for RelativeSpeed; DeathSlowdown decays it toward zero while the death
    /// animation plays.
    /// </summary>
    [NonSerialized]
    public float relativeSpeed;
    /// <summary>
    /// Accumulator for the poison tick in Tick; it is one field, so each poison entry in
    /// curStatusEffects adds deltaTime to it in the same Tick.
    /// </summary>
    [NonSerialized]
    public float dotTimer;
    [NonSerialized]
    public float comboTimer;

    [NonSerialized]
    public bool didNewBestEffect;
    /// <summary>
    /// Keeps the ghost knight proc in CheckHitProcs to once per low-health spell; CheckDebugText
    /// clears it when stamina rises above 10% of MaxHP.
    /// </summary>
    [NonSerialized]
    public bool lowHpGhostKnight;
    [NonSerialized]
    public bool atDailyDungeonHub;
    [NonSerialized]
    public bool leavingDailyDungeon;

    [NonSerialized]
    public Pet curPet;

    /// <summary>
    /// Ad revives used this run; DeathSlowdown offers the ad only while it is 0, and Init resets
    /// it.
    /// </summary>
    [NonSerialized]
    public int deathAdCounts;
    [NonSerialized]
    public int comboCur;
    /// <summary>
    /// Run gold already flushed from totaledGoldAccum; goldGranted is how much of it GiveCurrency
    /// has written to the save.
    /// </summary>
    [NonSerialized]
    public int gold;
    [NonSerialized]
    public int goldGranted;
    /// <summary>
    /// Run epic coins, flushed from totaledEpicAccum; currencyEpicCoinsGranted is the part
    /// GiveCurrency has already added to the save.
    /// </summary>
    [NonSerialized]
    public int currencyEpicCoins;
    [NonSerialized]
    public int currencyEpicCoinsGranted;
    [NonSerialized]
    public int xp;
    [NonSerialized]
    public int enemyKills;
    [NonSerialized]
    public float dashTime;
    [NonSerialized]
    public float startingQuestProgress;
    [NonSerialized]
    public float blockCriticalBonus;
    /// <summary>
    /// TakeDamage ignores hits while this is false, and GetAttribValue passes !isAlive to the pet
    /// attribute lookup.
    /// </summary>
    [NonSerialized]
    public bool isAlive = false;
    /// <summary>
    /// Set by DeathSlowdown so the death sequence runs once; TakeDamage won't call GameOver again
    /// while it is set.
    /// </summary>
    [NonSerialized]
    public bool isDying = false;
    [NonSerialized]
    public bool itemMagnetOn = true;
    /// <summary>
    /// When false, Tick raises the player toward spawnPos.y and sets it back to true on arrival.
    /// </summary>
    [NonSerialized]
    public bool atSpawn;
    /// <summary>
    /// Lets the tutorial instructions panel open only once per Init.
    /// </summary>
    [NonSerialized]
    public bool seenInstructions;
    [NonSerialized]
    public bool quitLast;

    /// <summary>
    /// Base attribute values indexed by (int)E.Attribs and sized to GameDetails.attribCount in
    /// Init; statusEffectBonus is a parallel array of additive bonuses that StatusEffectBuff
    /// maintains.
    /// </summary>
    [NonSerialized]
    public float[] attribs;
    [NonSerialized]
    public float[] skillBonus;
    [NonSerialized]
    public float[] statusEffectBonus;

    /// <summary>
    /// Cache read by GetAttribValue when usingFinalAttribValues is set; SetAllFinalAttribValues
    /// fills it for every attribute index.
    /// </summary>
    public Dictionary<E.Attribs, float> finalAttribValues = new Dictionary<E.Attribs, float>(new AttribComparer());
    /// <summary>
    /// Compares attributes by enum value and hashes by the enum's integer value, so each distinct
    /// member gets its own hash.
    /// </summary>
    public class AttribComparer : IEqualityComparer<E.Attribs>
    {
        public bool Equals(E.Attribs x, E.Attribs y)
        {
            return x == y;
        }

        public int GetHashCode(E.Attribs obj)
        {
            return (int)obj;
        }
    }

    [NonSerialized]
    public float petCooldown;
    [NonSerialized]
    public float toolCooldown;
    [NonSerialized]
    public float specialItemCooldown;
    /// <summary>
    /// Per-area and per-run tallies: index 0 gets elapsed time in Tick, 2 the flushed gold and 3
    /// the flushed epic coins; ResetAreaStats replaces both arrays.
    /// </summary>
    [NonSerialized]
    public float[] areaStats = new float[4];
    [NonSerialized]
    public float[] runStats = new float[4];
    /// <summary>
    /// Active player effects; Tick counts down, applies and expires them, and Init replaces the
    /// list with an empty one.
    /// </summary>
    [NonSerialized]
    public List<StatusEffectDef> curStatusEffects = new List<StatusEffectDef>();
    /// <summary>
    /// Seconds left per spell slot and per item slot; Tick loops over both using
    /// spellCooldowns.Length, so the two arrays need the same length.
    /// </summary>
    [NonSerialized]
    public float[] spellCooldowns = new float[3];
    [NonSerialized]
    public float[] itemCooldowns = new float[3];
    [NonSerialized]
    public int specialItemParameter = 1;
    /// <summary>
    /// Item whose cooldown ResetSpecialCoolDown loads into specialItemCooldown.
    /// </summary>
    [NonSerialized]
    public int specialItemId = -1;
    [NonSerialized]
    public bool hasVisitedHub;
    [NonSerialized]
    public bool justSawTutorialDontResetLevelPos;

    /// <summary>
    /// The spawned player object; SpawnPlayer destroys and replaces it, and movement, scale and
    /// labels all read its transform.
    /// </summary>
    [NonSerialized]
    public GameObject goPlayer;
    [NonSerialized]
    public PlayerController Controller;
    [NonSerialized]
    public bool justDied;
    /// <summary>
    /// When above float.Epsilon, TakeDamage multiplies each incoming hit by it before any other
    /// step, so 0.5 halves a hit; zero or less leaves hits unchanged.
    /// </summary>
    public float damageReduction;
    public float damageModifier;
    /// <summary>
    /// Counts hits that landed; Init doesn't reset it, and the debug text shows it.
    /// </summary>
    public int hitByEnemyCount;
    [NonSerialized]
    public bool isInvisible;

    /// <summary>
    /// Switches GetAttribValue to the finalAttribValues cache plus live status bonuses.
    /// </summary>
    public bool usingFinalAttribValues;

    /// <summary>
    /// Tick adds deltaTime here and flushes the currency and score accumulators once it passes
    /// UIUpdateTime, about once a second.
    /// </summary>
    public float CurUIUpdateTime = 0;
    public float UIUpdateTime = 1f;
    /// <summary>
    /// Pending amounts waiting for the next UI flush in Tick; ModifyGold and ModifyEpicCoins add to
    /// them.
    /// </summary>
    public int totaledGoldAccum;
    public int totaledEpicAccum;
    public int totaledScoreAccum;
    /// <summary>
    /// With GameDetails.UseAccumDamage set, damage labels go onto damageStack and
    /// HandleDamageRequests shows them together, with at least this many seconds between flushes.
    /// </summary>
    float DamageUpdateTime = 0.2f;
    float CurDamageUpdateTime = 0;
    Stack<DamageRequest> damageStack = new Stack<DamageRequest>();
    /// <summary>
    /// Save slot used by CurPlayer; SetCurrentPlayer changes it.
    /// </summary>
    public int CurPlayerIndex = 0;
    /// <summary>
    /// Raised by GameOver as the death sequence begins.
    /// </summary>
    public event EventManager.PlayerDeathHandler EventPlayerDeath;

    public float RelativeSpeed
    {
        get
        {
            // Reading the property writes the snapped value back, so a speed of 0.05 becomes 0 in
            // the field as soon as anything reads it.
            relativeSpeed = relativeSpeed < 0.1f ? 0 : relativeSpeed;
            return relativeSpeed;
        }
        set
        {
            relativeSpeed = value;
        }
    }

    public PlayerDef CurPlayer
    {
        get
        {
            // Fetched from SaveDataManager on every access rather than held, so it reflects
            // SetCurrentPlayer at once.
            return GetPlayer(CurPlayerIndex);
        }
    }

    public int GetLegendaryGearLevel(int gearId)
    {
        // Indexes the saved levels directly, with no range check on gearId.
        return CurPlayer.legendaryGearLevels[gearId];
    }

    public PlayerDef GetPlayer(int index)
    {
        return SaveDataManager.GetPlayerData(index);
    }

    public void SetCurrentPlayer(int index)
    {
        CurPlayerIndex = index;
    }

    /// <summary>
    /// Zeroes one saved balance on the PlayerDef without saving to disk; an unknown currency only
    /// logs.
    /// </summary>
    public void ResetCurrency(E.Currency currency)
    {
        switch (currency)
        {
            case E.Currency.Perks:
                CurPlayer.LegendInfo.perkPoints = 0;
                break;
            case E.Currency.Orbs:
                CurPlayer.PetInfo.PetOrbs = 0;
                break;
            case E.Currency.Gold:
                CurPlayer.Internal_SetCurrencyGold(0);
                break;
            case E.Currency.Epic:
                CurPlayer.Internal_SetCurrencyEpicCoins(0);
                break;
            case E.Currency.Tickets:
                CurPlayer.Internal_SetCurrencyChallengeTickets(0);
                break;
            default:
                Debug.LogError("[Error] Unknown currency: " + currency);
                break;
        }
    }

    public bool HasCurrency(E.Currency currency, int amount)
    {
        // The sign of amount is dropped, so a check for -30 gold asks whether the player has 30.
        amount = Mathf.Abs(amount);
        bool hasCurrency;

        switch (currency)
        {
            case E.Currency.Perks:
                hasCurrency = CurPlayer.LegendInfo.perkPoints >= amount;
                break;
            case E.Currency.Orbs:
                hasCurrency = CurPlayer.PetInfo.PetOrbs >= amount;
                break;
            case E.Currency.Gold:
                hasCurrency = CurPlayer.CurrencyGold >= amount;
                break;
            case E.Currency.Epic:
                hasCurrency = CurPlayer.CurrencyEpicCoins >= amount;
                break;
            case E.Currency.Tickets:
                hasCurrency = CurPlayer.CurrencyChallengeTickets >= amount;
                break;
            default:
                Debug.LogError("[Error] Unknown currency: " + currency);
                hasCurrency = false;
                break;
        }

        return hasCurrency;
    }

    public void DecreaseCurrency(E.Currency currency, int amount)
    {
        // Abs forces the sign, so DecreaseCurrency(Gold, -10) still removes 10.
        Internal_ModifyCurrency(currency, -Mathf.Abs(amount));
    }

    public void IncreaseCurrency(E.Currency currency, int amount)
    {
        // Abs forces the sign, so a negative amount still adds.
        Internal_ModifyCurrency(currency, Mathf.Abs(amount));
    }

    /// <summary>
    /// Gold, Epic and Tickets are clamped at zero (5 gold minus 20 stores 0), while Perks and Orbs
    /// are added to without a clamp.
    /// </summary>
    private void Internal_ModifyCurrency(E.Currency currency, int value)
    {
        switch (currency)
        {
            case E.Currency.Perks:
                CurPlayer.LegendInfo.perkPoints += value;
                break;
            case E.Currency.Orbs:
                CurPlayer.PetInfo.PetOrbs += value;
                break;
            case E.Currency.Gold:
                CurPlayer.Internal_SetCurrencyGold(Mathf.Max(CurPlayer.CurrencyGold + value, 0));
                break;
            case E.Currency.Epic:
                CurPlayer.Internal_SetCurrencyEpicCoins(Mathf.Max(CurPlayer.CurrencyEpicCoins + value, 0));
                break;
            case E.Currency.Tickets:
                CurPlayer.Internal_SetCurrencyChallengeTickets(Mathf.Max(CurPlayer.CurrencyChallengeTickets + value, 0));
                break;
            default:
                Debug.LogError("[Error] Unknown currency: " + currency);
                break;
        }
    }

    public bool HasEventTriggered(int id)
    {
        // Flags are stored as 1; an id past the end of the list logs an error and reads as not
        // triggered.
        if (CurPlayer.eventsTriggered.Count > id)
        {
            return CurPlayer.eventsTriggered[id] == 1;
        }
        else
        {
            Debug.LogError("[Error] That event ID doesn't exist");
            return false;
        }
    }
    public void TriggeredEvent(int id)
    {
        // Writes the flag without a range check and saves to disk at once.
        CurPlayer.eventsTriggered[id] = 1;
        SaveDataManager.SavePlayerData(false);
    }
    public bool HasSeenDialog(int id)
    {
        // An id past the end of the list reads as not seen, with no log.
        if (CurPlayer.dialogSeen.Count > id)
        {
            return CurPlayer.dialogSeen[id] == 1;
        }

        return false;
    }
    public void SawDialog(int id)
    {
        // Sets the flag without a range check and without saving.
        CurPlayer.dialogSeen[id] = 1;
    }
    public void MetricTrigger(int id)
    {
        // Out-of-range ids are ignored rather than counted.
        if (id >= 0 && id < CurPlayer.metricTrackers.Count)
        {
            CurPlayer.metricTrackers[id]++;
        }
    }
    public int GetMetricCount(int id)
    {
        // No range check here, unlike MetricTrigger.
        return CurPlayer.metricTrackers[id];
    }
    public bool GetSettingsValue(E.MoreOptions option)
    {
        // The option enum's integer value is the index into the saved toggles.
        return CurPlayer.optionToggles[(int)option];
    }
    public void Tick()
    {
        // dashTime grows on every Tick; areaStats[0] is time spent in the current area.
        dashTime += Game.Clock.deltaTime;
        areaStats[0] += Game.Clock.deltaTime;

        if (GameDetails.UseAccumDamage)
        {
            // The timer keeps counting below zero while nothing is queued, so the first request
            // after a quiet spell is shown on the very next Tick; HandleDamageRequests resets it.
            CurDamageUpdateTime -= Game.Clock.deltaTime;
            if (CurDamageUpdateTime <= float.Epsilon && damageStack.Count > 0)
            {
                HandleDamageRequests();
            }
        }

        CurUIUpdateTime += Game.Clock.deltaTime;

        //catch all accumulations that can happen in the world instead of being directly called
        if (CurUIUpdateTime > UIUpdateTime)
        {
            CurUIUpdateTime = 0;

            if (totaledGoldAccum > 0)
            {
                // Pending gold moves into run gold and both stat tallies in one step, so what the
                // HUD shows only changes once per UI interval.
                gold += totaledGoldAccum;

                areaStats[2] += totaledGoldAccum;
                runStats[2] += totaledGoldAccum;
                Game.UI.hud.UpdateGold();
                if (Game.ActiveGameMode.currency == 0)
                {
                    // The integer division makes 120 gold give 2, clamped to 0.5 for a pop of 0.7;
                    // anything under 50 gives 0 and a pop of 0.2.
                    Game.UI.hud.PopGold(.2f + Mathf.Clamp(totaledGoldAccum / 50, 0f, .5f));
                }
                totaledGoldAccum = 0;
            }

            if (totaledEpicAccum > 0)
            {
                if (SaveDataManager.Settings.purchaseEpicCoinDoubler)
                {
                    // With the doubler purchased, the whole pending batch is doubled before it is
                    // credited, so 7 pending coins become 14.
                    totaledEpicAccum += totaledEpicAccum;
                }

                currencyEpicCoins += totaledEpicAccum;
                areaStats[3] += totaledEpicAccum;
                runStats[3] += totaledEpicAccum;
                Game.UI.hud.UpdateGold();
                if (Game.ActiveGameMode.currency == 1)
                {
                    Game.UI.hud.PopGold(.2f + Mathf.Clamp(totaledEpicAccum / 50, 0f, .5f));
                }
                totaledEpicAccum = 0;
            }

            if (totaledScoreAccum > 0)
            {
                // The score accumulator only signals a change; score itself is already updated by
                // ModifyScore, so here it is zeroed and the HUD refreshed.
                totaledScoreAccum = 0;
                Game.UI.hud.UpdateScore();
            }
        }
        //some cooldown stuff needs to happen even if the instructions popup is open
        for (int i = 0; i < spellCooldowns.Length; i++)
        {
            if (spellCooldowns[i] > 0)
            {
                // Each cooldown floors at 0, so a 0.1 s remainder with a 0.3 s frame ends at 0,
                // not below.
                spellCooldowns[i] = Mathf.Max(0, spellCooldowns[i] - Game.Clock.deltaTime);
            }
            if (itemCooldowns[i] > 0)
            {
                itemCooldowns[i] = Mathf.Max(0, itemCooldowns[i] - Game.Clock.deltaTime);
            }
        }

        if (specialItemCooldown > 0)
        {
            specialItemCooldown = Mathf.Max(0, specialItemCooldown - Game.Clock.deltaTime);
        }

        if (petCooldown > 0)
        {
            // PetActionRate speeds the pet cooldown: at 0.5 it drains 1.5 seconds per second of
            // game time.
            petCooldown = Mathf.Max(0, petCooldown - Game.Clock.deltaTime * (1f + GetAttribValue(E.Attribs.PetActionRate)));
        }

        //display instructions ingame for tutorial
        if (!CurPlayer.sawTutorial && AtTargetPosition() && !seenInstructions)
        {
            seenInstructions = true;
            Game.UI.ShowPanel(UIManager.Panels.Instructions, null);
        }

        //status effects check
        if (!Game.instructionsActive)
        {
            ComboCheck();
            if (curStatusEffects.Count > 0)
            {
                for (int i = 0; i < curStatusEffects.Count; i++)
                {
                    StatusEffectDef curFX = curStatusEffects[i];

                    // Permanent effects keep their timeRemaining, so they never reach the expiry
                    // step below.
                    if (!curFX.permanent)
                    {
                        curFX.timeRemaining -= Game.Clock.deltaTime;
                    }

                    if (curFX.attribs[0] == E.Attribs.Poison)
                    {
                        dotTimer += Game.Clock.deltaTime;
                        // The first frame past 0.5 s whose remainder is under 0.05 deals the tick,
                        // e.g. at 60 fps dotTimer reaches about 0.517, remainder 0.017, and the
                        // timer then starts over from 0.
                        if (dotTimer > 0.5f && dotTimer % 0.5f < 0.05f)
                        {
                            TakeDamage(new DamageDef(null, poisonDamage, (int)E.DamageType.Poison));
                            dotTimer = 0f;
                        }
                    }
                    if (curFX.attribs[0] == E.Attribs.EnvironmentDamage)
                    {
                        // values[0] is the damage, values[1] the time since the last hit and
                        // values[2] the wait before the next; this is the effect's own array, so
                        // the timing carries over between Ticks.
                        float[] values = curFX.values;
                        values[1] += Game.Clock.deltaTime;
                        if (values[1] > values[2])
                        {
                            float damage = curFX.values[0];
                            TakeDamage(new DamageDef(null, damage, (int)E.DamageType.Field));
                            values[1] = 0;
                            // The integer overload of Random.Range excludes its maximum, so the
                            // next wait is a whole 1 to 4 seconds.
                            values[2] = UnityEngine.Random.Range(1, 5);
                        }
                    }
                    // On expiry the matching controller flag is cleared before the effect at the
                    // current index is removed through StatusEffectM.
                    if (curFX.timeRemaining <= 0)
                    {
                        if (curFX.attribs[0] == E.Attribs.Poison)
                        {
                            Controller.IsPoisoned = false;
                        }
                        if (curFX.attribs[0] == E.Attribs.Slow)
                        {
                            Controller.IsSlowed = false;
                        }
                        if (curFX.attribs[0] == E.Attribs.Gooed)
                        {
                            Controller.IsGooed = false;
                        }
                        Game.StatusEffectM.RemovePlayerEffect(i);
                    }
                }
            }

            //always move into position while not in aMOVE
            if (!atSpawn)
            {
                // Only climbs while below spawn height, at one unit per second, and snaps to
                // spawnPos once within about 0.14 units (a squared distance of 0.02).
                if (goPlayer.transform.position.y < spawnPos.y)
                {
                    goPlayer.transform.Translate(Vector3.up * Game.Clock.deltaTime);

                    if ((goPlayer.transform.position - spawnPos).sqrMagnitude <= 0.02f)
                    {
                        atSpawn = true;
                        goPlayer.transform.position = spawnPos;
                    }
                }
            }
        }
        //movement when not at target, while not passing an enemy
        if (atDailyDungeonHub)
        {
            if (!AtTargetPosition(.1f))
            {
                goPlayer.transform.Translate(Vector3.up * Game.Clock.deltaTime * targetPosSpeed);
            }
        }
        else if (!AtTargetPosition() && Game.LevelM.enemiesAtPlayer <= 0)
        {
            goPlayer.transform.Translate(Vector3.up * Game.Clock.deltaTime * targetPosSpeed);
        }

        // Runs every Tick; besides the debug text it clears lowHpGhostKnight once health recovers.
        CheckDebugText();
    }

    void Start()
    {
        // Runs Init once so attribs and statusEffectBonus exist before anything reads attributes;
        // SpawnPlayer runs it again for each new run.
        Init();
    }

    public void Init()
    {
        // New arrays start at zero, so any attribute not given a base value below begins at 0.
        attribs = new float[GameDetails.attribCount];
        statusEffectBonus = new float[GameDetails.attribCount];
        curStatusEffects = new List<StatusEffectDef>();
        attribs[(int)E.Attribs.AtkSpeed] = 2;

        // Base stats must be in place before stamina and magic are filled from GetAttribValue
        // further down.
        attribs[(int)E.Attribs.MaxHP] = 20 + ((CurPlayer.level - 1) * hpPerLevel);
        attribs[(int)E.Attribs.MoveSpeedAccel] = 0.1f;
        attribs[(int)E.Attribs.Damage] = 1;
        attribs[(int)E.Attribs.WeaponDamageMagic] = 1;
        attribs[(int)E.Attribs.ReviveLimit] = 50;
        attribs[(int)E.Attribs.MaxUseItems] = 5;

        attribs[(int)E.Attribs.MaxMana] = 10 + ((CurPlayer.level - 1) * mpPerLevel);
        attribs[(int)E.Attribs.ManaRegen] = 0.1f;
        attribs[(int)E.Attribs.SpellCooldown] = 1;

        attribs[(int)E.Attribs.ItemCooldown] = 1.5f;

        // The player starts full on health and mana, with every bonus from gear, skills, pets and
        // managers already counted.
        stamina = GetAttribValue(E.Attribs.MaxHP);
        magic = GetAttribValue(E.Attribs.MaxMana);
        deathAdCounts = 0;
        score = 0;
        distance = 0;
        relativeSpeed = 0;
        comboCur = 0;
        enemyKills = 0;
        blockCriticalBonus = 0;
        dotTimer = 0;
        dashTime = 0;
        comboTimer = 0;
        // Snapshot of quest progress at the start of the run.
        startingQuestProgress = Game.QuestM.GetQuestProgress();
        xp = CurPlayer.xp;
        reviveCount = 0;
        // atSpawn starts true, so the rise-to-spawn branch in Tick stays idle and the walk to
        // targetPos moves the player instead.
        atSpawn = true;
        seenInstructions = false;
        didNewBestEffect = false;
        isDying = false;
        itemMagnetOn = true;
        quitLast = false;
        ResetAreaStats();
        lowHpGhostKnight = false;
        isInvisible = false;
        gold = 0;
        goldGranted = 0;
        currencyEpicCoins = 0;
        currencyEpicCoinsGranted = 0;

        for (int i = 0; i < spellCooldowns.Length; i++)
        {
            spellCooldowns[i] = 0;
            itemCooldowns[i] = 0;
            specialItemCooldown = 0;
        }

        petCooldown = 0;
        // Drops any damage labels still queued from the previous run.
        damageStack.Clear();
        // Writes every computed attribute to the save and saves to disk, so Init always ends with
        // a save.
        CacheStaticAttribs();
    }
    public void SpawnPlayer()
    {
        // Init comes first so base stats and the cleared run state are ready before the new player
        // object exists.
        Init();
        Game.Clock.Resume();
        Game.BattleEffectM.ReorderDictionaries();
        Game.SpellM.ReoderDictionaries();

        // Destroys the previous player object before a new one is loaded from Resources and placed
        // below ground at y -2.
        Destroy(goPlayer);
        isAlive = true;
        Controller = Instantiate(Resources.Load<PlayerController>("Prefabs/Player"), new Vector3(0, -2, 0), Quaternion.Euler(-90, 0, 0));
        Controller.Init();
        Controller.playerAnim.Init();
        goPlayer = Controller.gameObject;
        // SetScale reads goPlayer, so it must follow the assignment above.
        SetScale();
        // The new player walks up from y -2 to spawn height through Tick's target-position
        // movement.
        SetTargetPos(spawnPos.y);
        Game.SoundM.Play2DSound(E.SoundList.PlayerSpawned);
        Game.PetM.SpawnPet();
        //refresh hud items
        if (Game.UI.curPanel == UIManager.Panels.HUD)
        {
            Game.UI.hud.UpdateAll();
            Game.UI.hud.SetSpellsAndItems();
        }


        Game.Clock.Resume();
    }
    /// <summary>
    /// Returns true only for a block or for a hit negated by invincibility or the zero-damage roll;
    /// landed hits, dodges, and special, field and poison damage all return false.
    /// </summary>
    public bool TakeDamage(DamageDef damageData)
    {
        bool blockSuccess = false;
        bool didDamage = false;
        // Damage grows with the source's spawn level: base 4, growth 1.5 and level 3 give 4 + 1.5
        // * 2 = 7.
        float damage = damageData.damage + damageData.damageGrowth * (damageData.spawnLevel - 1);

        //checks and damage sent to player
        if (damageReduction > float.Epsilon)
        {
            // Applied before the alive check and before every other modifier.
            damage *= damageReduction;
        }

        if (isAlive)
        {
            if (Game.GetRule(ModeRules.PlayerTakeDoubleDamage)) { damage *= 2f; }
            // Special and Field damage go straight to stamina, skipping dodge, block and defense;
            // the label is rounded to one decimal, so 2.46 shows 2.5.
            if (damageData.damType == (int)E.DamageType.Special || damageData.damType == (int)E.DamageType.Field)
            {
                stamina -= damage;
                didDamage = true;
                if (damageData.showDmgNumbers)
                {
                    float damageLabel = Mathf.Round(damage * 10f) / 10f;
                    if (damageLabel > 0)
                    {
                        if (GameDetails.UseAccumDamage)
                        {
                            damageStack.Push(new DamageRequest(E.DamageAbilities.NONE, damage));
                        }
                        else
                        {
                            Game.UI.CreateDamageLabel(damageLabel, goPlayer.transform.position, GameDetails.GetColor(E.Colors.DamageRed));
                        }
                    }
                }

            }
            //ignore blocks and eva
            if (damageData.damType == (int)E.DamageType.Poison && !Utils.RollChance(GetAttribValue(E.Attribs.ResistPoison), 0f))
            {
                stamina -= damage;
                stamina = Mathf.Max(stamina, 0.1f);
            }
            //check for absolute negation
            if (damageData.damType != (int)E.DamageType.Special && damageData.damType != (int)E.DamageType.Field && damageData.damType != (int)E.DamageType.Poison)
            {
                //has invincibility
                if (GetAttribValue(E.Attribs.Invincibility) > 0)
                {
                    // Returning here skips the HUD update, damage tally and death check further
                    // down.
                    Game.SoundM.Play2DSound(E.SoundList.PlayerBlock);
                    return true;
                }

                //missile has a can be zero chance to be no damage
                float rand = UnityEngine.Random.Range(0, 101);
                if (rand < GetAttribValue(E.Attribs.ZeroDamage))
                {
                    Game.SoundM.Play2DSound(E.SoundList.PlayerBlock);
                    Game.UI.hud.ShowEffectText("No Damage!", GameDetails.GetColor(E.Colors.CautionYellow));
                    return true;
                }
                if (!Controller.isBlocking)
                {
                    // Luck halves into a bonus taken off the roll; with Dodge 20 and Luck 10 the
                    // hit lands only when the roll minus 5 exceeds 20, i.e. rolls 26 to 100, 75 of
                    // 101 values.
                    rand = UnityEngine.Random.Range(0, 101);
                    rand -= (GetAttribValue(E.Attribs.Luck) / 2);
                    if (rand > GetAttribValue(E.Attribs.Dodge))
                    {

                        if (!Game.GetRule(ModeRules.NoArmor))
                        {
                            // Defense is a fraction taken off the hit: 10 damage with Defense 0.3
                            // becomes 7, and with Defense 2 it is capped at 0.9 and becomes 1; the
                            // NoArmor rule skips this step.
                            damage = Mathf.Max(0, damage - (damage * Mathf.Min(GetAttribValue(E.Attribs.Defense), maxDefenseThreshold)));//cap damage reduction at 90%
                        }

                        // Each ailment below rolls on its own against its chance from 0 to 100,
                        // and then ResistAilmentCheck can still cancel it.
                        if (damageData.GetEffectValue(E.DamageAbilities.Slow) > 0f)
                        {
                            rand = UnityEngine.Random.Range(0, 101);
                            if (rand < damageData.GetEffectChance(E.DamageAbilities.Slow))
                            {
                                if (!ResistAilmentCheck())
                                {
                                    StatusEffectDef statusFX = Game.StatusEffectM.CreateCustomEffect(E.Attribs.Slow, 5f,
                                        damageData.GetEffectValue(E.DamageAbilities.Slow), false, "Slow");
                                    Game.StatusEffectM.AddCustomEffect(statusFX);
                                    Controller.IsSlowed = true;
                                }
                            }
                        }

                        // Poison has an extra ResistPoison roll before its chance roll; passing
                        // that roll shows the resisted text and skips the effect.
                        if (damageData.GetEffectValue(E.DamageAbilities.Poison) > 0)
                        {
                            if (!Utils.RollChance(GetAttribValue(E.Attribs.ResistPoison), 0f))
                            {
                                rand = UnityEngine.Random.Range(0, 101);
                                if (rand < damageData.GetEffectChance(E.DamageAbilities.Poison))
                                {
                                    if (!ResistAilmentCheck())
                                    {
                                        Game.StatusEffectM.AddPlayerEffect((int)E.PlayerStatusEffects.Poison);
                                        Controller.IsPoisoned = true;
                                    }
                                }
                            }
                            else
                            {
                                Game.UI.hud.ShowEffectText("Poison Resisted!", GameDetails.GetColor(E.Colors.DarkPurple));
                            }
                        }

                        if (damageData.GetEffectValue(E.DamageAbilities.Stun) > 0)
                        {
                            rand = UnityEngine.Random.Range(0, 101);
                            if (rand < damageData.GetEffectChance(E.DamageAbilities.Stun))
                            {
                                if (!ResistAilmentCheck())
                                {
                                    // This line only runs when the stun value is above zero, so
                                    // the stun time is that value and the 1 second fallback isn't
                                    // reached.
                                    float stunTime = damageData.effectValues != null && damageData.GetEffectValue(E.DamageAbilities.Stun) > 0 ? damageData.GetEffectValue(E.DamageAbilities.Stun) : 1f;
                                    StunPlayer(stunTime);
                                }
                            }
                        }

                        if (damageData.GetEffectValue(E.DamageAbilities.MBurn) > 0)
                        {
                            rand = UnityEngine.Random.Range(0, 101);
                            if (rand < damageData.GetEffectChance(E.DamageAbilities.MBurn))
                            {
                                if (!ResistAilmentCheck())
                                {
                                    // Mana is removed at once; only the label is queued or shown.
                                    ModifyMagic(-damageData.GetEffectValue(E.DamageAbilities.MBurn));
                                    if (GameDetails.UseAccumDamage)
                                    {
                                        damageStack.Push(new DamageRequest(E.DamageAbilities.MBurn, Mathf.RoundToInt(-damageData.GetEffectValue(E.DamageAbilities.MBurn))));
                                    }
                                    else
                                    {
                                        Game.UI.CreateDamageLabel(Mathf.RoundToInt(-damageData.GetEffectValue(E.DamageAbilities.MBurn)),
                                                    goPlayer.transform.position, GameDetails.GetColor(E.Colors.ManaBlue));
                                    }
                                }
                            }
                        }

                        if (damageData.GetEffectValue(E.DamageAbilities.Blind) > 0)
                        {
                            rand = UnityEngine.Random.Range(0, 101);
                            if (rand < damageData.GetEffectChance(E.DamageAbilities.Blind))
                            {
                                if (!ResistAilmentCheck())
                                {
                                    StatusEffectDef statusFX = Game.StatusEffectM.CreateCustomEffect(E.Attribs.Visibility, 5f,
                                        damageData.GetEffectValue(E.DamageAbilities.Blind), false, "Fog");
                                    Game.StatusEffectM.AddCustomEffect(statusFX);
                                }
                            }
                        }

                        if (damageData.GetEffectValue(E.DamageAbilities.Steal) > 0)
                        {
                            rand = UnityEngine.Random.Range(0, 101);
                            if (rand < damageData.GetEffectChance(E.DamageAbilities.Steal))
                            {
                                // The steal can't take more than the run gold held, so a steal of
                                // 30 against 12 gold takes 12, and with no gold nothing happens.
                                int goldStolen = Mathf.Min(gold, (int)damageData.GetEffectValue(E.DamageAbilities.Steal));
                                if (goldStolen > 0)
                                {
                                    if (GameDetails.UseAccumDamage)
                                    {
                                        damageStack.Push(new DamageRequest(E.DamageAbilities.Steal, -goldStolen));
                                    }
                                    else
                                    {
                                        ModifyGold(-goldStolen);
                                        Game.UI.CreateDamageLabel(-goldStolen, goPlayer.transform.position, Color.yellow);
                                    }
                                }
                            }
                        }

                        if (damageData.GetEffectValue(E.DamageAbilities.Gooed) > 0f)
                        {
                            rand = UnityEngine.Random.Range(0, 101);
                            if (rand < damageData.GetEffectChance(E.DamageAbilities.Gooed))
                            {
                                if (!ResistAilmentCheck())
                                {
                                    Game.StatusEffectM.AddPlayerEffect((int)E.PlayerStatusEffects.Goo);
                                    Controller.IsGooed = true;
                                }
                            }
                        }

                        // Stamina drops only after the ailment rolls, and then hit procs,
                        // knockback and the combo reset follow.
                        stamina -= damage;
                        hitByEnemyCount++;
                        CheckHitProcs(damageData.source);
                        Game.SoundM.Play2DSound(E.SoundList.PlayerDamage);
                        KnockBack();
                        float dmgNumbers = Mathf.Round(damage * 10f) / 10f;
                        if (dmgNumbers > 0)
                        {
                            if (GameDetails.UseAccumDamage)
                            {
                                damageStack.Push(new DamageRequest(E.DamageAbilities.NONE, dmgNumbers));
                            }
                            else
                            {
                                Game.UI.CreateDamageLabel(dmgNumbers, goPlayer.transform.position, GameDetails.GetColor(E.Colors.DamageRed));
                            }
                        }
                        // Any landed hit ends the current combo without scoring it.
                        ModifyCombo(true);
                        didDamage = true;
                    }
                    else
                    {
                        Game.UI.hud.ShowEffectText("dodged!", default(Color));
                        Game.SoundM.Play2DSound(E.SoundList.PlayerDodge);
                        // After a dodge, the SneakAttack roll strikes back at the source enemy for
                        // the player's Damage value, if there is one.
                        if (Utils.RollChance(GetAttribValue(E.Attribs.SneakAttack), 0f)
                            && damageData.source != null && damageData.source.enemy != null)
                        {
                            damageData.source.enemy.TakeDamage(GetAttribValue(E.Attribs.Damage));
                            Controller.AnimSlash();
                            Game.UI.hud.ShowEffectText("sneak attack!", default(Color));
                        }
                    }
                }
                else
                {
                    blockSuccess = true;
                    Game.SoundM.Play2DSound(E.SoundList.PlayerBlock);
                    Game.UI.hud.ShowEffectText("blocked!", default(Color));
                    // Boss sources shake the camera twice as hard.
                    float _shakeAmount = damageData.source != null && damageData.source.definition.IsBoss() ? 2 : 1;
                    Game.cameraFollow.CameraShake(_shakeAmount, _shakeAmount);
                    // A non-projectile source takes BlockDamage back; projectiles reflect nothing.
                    if (damageData.source != null && !damageData.isProjectile)
                    {
                        damageData.source.enemy.TakeDamage(GetAttribValue(E.Attribs.BlockDamage));
                    }
                    // Every block adds to blockCriticalBonus, which Init resets.
                    blockCriticalBonus += GetAttribValue(E.Attribs.BlockCriticalBonus);

                    if (Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.BlockBombChance), 0f))
                    {
                        Game.UseItemM.UseItem((int)E.UseItemTypes.BombBrigade, true);
                    }
                    Game.AchievementM.UpdateProgress((int)E.AchievementType.BlockCount, 1);
                }
            }
            //animations
            if (didDamage && damage > 0)
            {
                Controller.AnimHit();
                Controller.flashAmount = 0.75f;
            }
            //update HUD
            Game.UI.hud.UpdateStamina();
            Game.UI.hud.PopHeart();
            //track overall stats
            CurPlayer.statsOverall[(int)E.StatsOverall.DamageTaken] += damageData.damage;
            //check for game over
            if (stamina <= 0 && !isDying)
            {
                GameOver();
            }
        }

        return blockSuccess;
    }
    public void CollectItem(CollectItemDef _collectItem)
    {
        // A null item is ignored; the float value is cast to int for counted rewards, so 2.9 gold
        // gives 2.
        if (_collectItem != null)
        {
            switch (_collectItem.itemType)
            {
                case E.CollectItemTypes.Gold:
                    // Gold and epic coins go through the pending accumulators, while pet orbs are
                    // added to the saved player at once.
                    ModifyGold((int)_collectItem.value);
                    break;
                case E.CollectItemTypes.XP:
                    ModifyXP((int)_collectItem.value);
                    break;
                case E.CollectItemTypes.Item:
                    Game.UseItemM.BoughtItem(Game.UseItemM.GetItemById((int)_collectItem.value));
                    break;
                case E.CollectItemTypes.HP:
                    ModifyStamina(_collectItem.value);
                    break;
                case E.CollectItemTypes.MP:
                    ModifyMagic(_collectItem.value);
                    break;
                case E.CollectItemTypes.EpicCoins:
                    ModifyEpicCoins((int)_collectItem.value);
                    break;
                case E.CollectItemTypes.PetOrb:
                    CurPlayer.PetInfo.PetOrbs += (int)_collectItem.value;
                    break;
            }
        }
    }

    //death functions
    public void ForceGameOver()
    {
        // Stops the game directly, with no slowdown, revive roll, ad offer or wipe.
        Game.StopGame();
    }
    public void GameOver(bool showAd = true, bool reviveCheck = true)
    {
        // Unfreezes the controller so the death animation in DeathSlowdown can play.
        Controller.IsFrozen = false;
        StartCoroutine(DeathSlowdown(showAd, reviveCheck));

        // Listeners are notified as soon as the sequence starts, before any revive is decided.
        if (EventPlayerDeath != null) { EventPlayerDeath(); }
    }
    public void GameOverWipeNow()
    {
        StartCoroutine(GameOverWipe());
    }
    private void ChoseAd()
    {
        // WatchedAd runs as the callback, which starts the delayed revive.
        Game.Ads.ShowVideoAd(true, new Action(WatchedAd));
    }

    //gets
    public float GetAttribDiff(E.Attribs attrib, GearDef gear, bool isDiff = true)
    {
        // The indexer needs the new gear to hold the attribute, while the old gear uses
        // ValueOrDefault and an empty slot counts as 0; the result is new minus old in display
        // units.
        float newValue = gear.attribsD[attrib];
        GearDef oldGear = CurPlayer.curGear[(int)gear.gearType];
        float oldValue = (float)(oldGear == null ? ((GearAttrib)0) : oldGear.attribsD.ValueOrDefault(attrib));
        float newDisplayValue = Game.UI.GetAttribDisplayValue(attrib, newValue, isDiff, gear);
        float oldDisplayValue = Game.UI.GetAttribDisplayValue(attrib, oldValue, isDiff, oldGear);

        return newDisplayValue - oldDisplayValue;
    }
    public bool GetSpecialLocked(int id)
    {
        if (id >= 0 && id < CurPlayer.specialUnlocks.Count)
        {
            // A stored -1 means locked; any other stored value, or an id out of range, reads as
            // unlocked.
            return CurPlayer.specialUnlocks[id] == -1 ? true : false;
        }
        else
        {
            return false;
        }

    }
    public float[] GetAreaStats()
    {
        // Returns the live array itself; ResetAreaStats swaps in a new one, so an array held from
        // before keeps its old values.
        return areaStats;
    }
    public int GetScore()
    {
        return score;
    }
    public int GetDistance()
    {
        // Rounds to the nearest whole unit, so 12.5 rounds to 12 (Mathf.RoundToInt rounds halves
        // to even).
        return Mathf.RoundToInt(distance);
    }
    public float GetStamina()
    {
        return stamina;
    }
    public float GetStaminaPercent()
    {
        // 15 stamina against 40 MaxHP gives 0.375.
        return stamina / GetAttribValue(E.Attribs.MaxHP);
    }
    public float GetMagic()
    {
        return magic;
    }
    public float GetSkillValue(E.Attribs attrib)
    {
        float returnValue = 0;
        // Sums the values of every skill index below the owned count whose attribute matches;
        // skill i in the data table is paired with index i of the owned list.
        for (int i = 0; i < CurPlayer.ownedSkills.Count; i++)
        {
            if (attrib == Game.SkillM.skillData.skillData[i].GetPropsAttrib())
            {
                returnValue += Game.SkillM.GetPlayerSkillValue(i);
            }
        }
        return returnValue;
    }
    public bool GetHasEnoughCurrency(int _cost, int _costType)
    {
        // Any cost type other than epic coins, Free or Unobtainable is checked against gold, using
        // the saved balances rather than run currency.
        int playerGold = _costType == (int)E.CurrencyTypes.EpicCoins ? CurPlayer.CurrencyEpicCoins : CurPlayer.CurrencyGold;
        bool isFree = (_costType == (int)E.CurrencyTypes.Free || _costType == (int)E.CurrencyTypes.Unobtainable);
        if (isFree)
        {
            return true;
        }
        return playerGold >= _cost;
    }
    public float GetAttribValue(E.Attribs attrib,bool includeStatus = true, bool returnBase = false)
    {
        // The cached path ignores returnBase and skips the gear, skill, pet and manager sums; it
        // needs SetAllFinalAttribValues to have run, since the dictionary indexer throws for a
        // missing key.
        if(usingFinalAttribValues)
        {
            float statusValue = 0f;
            if(statusEffectBonus != null && includeStatus) 
            {
                statusValue = statusEffectBonus[(int)attrib];
            }
            return statusValue + finalAttribValues[attrib];
        }

        float baseValue = attribs[(int)attrib];
        // returnBase gives the raw Init value with no bonus of any kind.
        if (returnBase)
        {
            return baseValue;
        }

        baseValue += Game.GearM.GetStatValue(attrib, CurPlayer.curGear);
        baseValue += GetSkillValue(attrib);
        baseValue += Game.PetM.GetPetAttribValue(attrib, !isAlive);

        baseValue += Game.KeyItemM.GetAttribValue(attrib);
        baseValue += Game.PrestigeM.GetAttribValue(attrib);
        baseValue += Game.BonusM.GetAttribValue(attrib);
        // The promo step gets the running sum and its result replaces it, so status bonuses and
        // the PrestigeManager bonus below are added after it and don't pass through it.
        baseValue = PromoManager.GetPromoValueForAttribute(attrib, baseValue); //apply promo

        if (statusEffectBonus != null && includeStatus)
        {
            baseValue += statusEffectBonus[(int)attrib];
        }

        baseValue += PrestigeManager.GetBonusValue(attrib);

        return baseValue;
    }
    public float GetCooldown(E.PlayerHUDActions action, int index)
    {
        switch (action)
        {
            case E.PlayerHUDActions.Item:
                return itemCooldowns[index];
            case E.PlayerHUDActions.Spell:
                return spellCooldowns[index];
            case E.PlayerHUDActions.Pet:
                return petCooldown;
        }

        // Any other action has no cooldown here and reads as 0.
        return 0;
    }

    //sets and other
    public void SetSpecialUnlock(int id, bool result = true)
    {
        // Stores 1 for unlocked and -1 for locked, matching GetSpecialLocked.
        CurPlayer.specialUnlocks[id] = result ? 1 : -1;
    }
    public void StunPlayer(float time)
    {
        // Stuns stack: 1.5 seconds left plus a new 2-second stun gives 3.5.
        Controller.stunTimer += time;
        Controller.SetState(PlayerState.Stunned, Controller.stunTimer);
    }
    public void KnockBack()
    {
        // Pushes the player down 0.25 but not below y 0.25, so from 0.4 it lands at 0.25; a player
        // already below 0.25 is moved up to it.
        float newPos = Mathf.Max(goPlayer.transform.position.y - 0.25f, knockbackPos.y);
        goPlayer.transform.position = new Vector3(goPlayer.transform.position.x, newPos, goPlayer.transform.position.z);
    }
    /// <summary>
    /// Caps at MaxHP only, with no floor, label or HUD refresh, unlike ModifyStamina.
    /// </summary>
    public void IncrementStamina(float amount)
    {
        stamina += amount;
        float maxHp = GetAttribValue(E.Attribs.MaxHP);
        if (stamina > maxHp)
        {
            stamina = maxHp;
        }
    }
    public void IncrementMana(float amount)
    {
        // Caps at MaxMana only, with no floor, label or HUD refresh, unlike ModifyMagic.
        magic += amount;
        float maxMana = GetAttribValue(E.Attribs.MaxMana);
        if (magic > maxMana)
        {
            magic = maxMana;
        }
    }
    private void SetScale()
    {
        float sizeIncrease = GetAttribValue(E.Attribs.PlayerScale);
        // PlayerScale is added to x and y only, so 0.2 gives a scale of (1.2, 1.2, 1).
        goPlayer.transform.localScale = new Vector3(1, 1, 1) + new Vector3(sizeIncrease, sizeIncrease, 0);
    }
    public void SetPlayerVisible(bool visible)
    {
        // Deactivating the object also hides it from anything that needs it active.
        isInvisible = !visible;
        goPlayer.SetActive(visible);
    }
    private void Revive()
    {
        // Clears the dying state and controller locks, resets the environment effect amount,
        // restores health and mana, resumes the clock, and sets every active enemy back to moving.
        Controller.PlayerBlast();
        isDying = false;
        isAlive = true;
        Controller.IsStunned = false;
        Controller.AnimCheer();
        Controller.IsFrozen = false;

        if (Game.EnviroM.CurEnviro.EnvEffect != null)
        {
            EnviroEffect.curAmount = 0;
        }

        OnReviveTriggers();

        Game.Clock.Resume();
        Game.UI.hud.UpdateStamina();
        Game.ForeachActiveEnemy(x => x.SetState(EnemyState.Moving, false));
    }
    private void OnReviveTriggers()
    {
        // Health returns by ReviveStamina capped at MaxHP and rounded; ModifyStamina first lifts a
        // negative stamina to 0, so stamina -3 with ReviveStamina 12.4 ends at 12.
        float healAmount = Mathf.Min(GetAttribValue(E.Attribs.MaxHP), GetAttribValue(E.Attribs.ReviveStamina));
        ModifyStamina(Mathf.RoundToInt(healAmount));

        float manaReviveAmount = Mathf.Min(GetAttribValue(E.Attribs.MaxMana), GetAttribValue(E.Attribs.ReviveMana));
        ModifyMagic(Mathf.RoundToInt(manaReviveAmount));

        int reviveMeteorLevel = (int)Game.PlayerM.GetAttribValue(E.Attribs.ReviveMeteor);
        // The meteor effect is created on every revive, with the ReviveMeteor value passed as its
        // level even when that value is 0.
        Game.BattleEffectM.CreateBattleEffect("Meteor", new float[] { reviveMeteorLevel });
    }
    private void ResumePopup()
    {
        // Callback of the level 2 tip popup, which pauses the clock when it opens.
        Game.Clock.Resume();
    }
    /// <summary>
    /// Recomputes every attribute without status bonuses, which GetAttribValue adds live; call
    /// this again after gear or effects change or the cached values go stale.
    /// </summary>
    public void SetAllFinalAttribValues()
    {
        bool wasUsingFinal = usingFinalAttribValues;
        // Turning the cache off makes GetAttribValue compute each value in full; the previous flag
        // is put back afterwards.
        usingFinalAttribValues = false;
        for(int i = 0; i < attribs.Length; ++i)
        {
            finalAttribValues[(E.Attribs)i] = GetAttribValue((E.Attribs)i, false);
        }
        usingFinalAttribValues = wasUsingFinal;
    }

    //modifiers
    public void ModifyCombo(bool reset = false)
    {
        if (!reset)
        {
            // An increment reopens the window to comboTimerReset; a reset zeroes the count but
            // leaves the timer running.
            comboTimer = comboTimerReset;
            comboCur++;
        }
        else
        {
            comboCur = 0;
        }

    }
    public void ModifyStamina(float value, bool fromMoving = false)
    {
        // A negative stamina is lifted to 0 before the change, then the result is clamped between
        // 0 and MaxHP.
        stamina = Mathf.Max(stamina, 0);
        stamina += value;
        float minHealth = 0;
        if (value > 0f)
        {
            // A heal always shows the amount asked for, so +10 at 35 of 40 health shows "+10!"
            // though only 5 is restored.
            Game.UI.hud.PopHeart(true);
            Vector3 textPos = goPlayer.transform.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0f, 0.75f);
            Game.UI.CreateScrollLabel(textPos, "+" + value + "!", GameDetails.GetColor(E.Colors.HealGreen), 20);
            Game.SoundM.Play2DSound(E.SoundList.PlayerHealed);
        }
        stamina = Mathf.Clamp(stamina, minHealth, GetAttribValue(E.Attribs.MaxHP));
        Game.UI.hud.UpdateStamina();
    }
    public void ModifyMagic(float value)
    {
        magic += value;
        // Mana is clamped between 0 and MaxMana; the pop goes up for gains and down for losses,
        // and a change of 0 pops up since Mathf.Sign(0) is 1.
        magic = Mathf.Clamp(magic, 0, GetAttribValue(E.Attribs.MaxMana));
        Game.UI.hud.UpdateMagic();
        Game.UI.hud.PopMana(0.2f * Mathf.Sign(value));
        if (value > 0)
        {
            Vector3 textPos = goPlayer.transform.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0f, 0.75f);
            Game.UI.CreateScrollLabel(textPos, "+" + value + "!", GameDetails.GetColor(E.Colors.ManaBlue), 20);
            Game.SoundM.Play2DSound(E.SoundList.PlayerMana);
        }

    }
    public void ModifyScore(int value, bool set = false)
    {
        // With set, score is replaced; otherwise value is added; Tick only tests the accumulator
        // for being positive before refreshing the score display.
        score = set ? value : score + value;
        totaledScoreAccum = set ? value : score + value;
    }
    public void ModifyEpicCoins(int value)
    {
        // Epic coins are only credited while the saved balance is below the Epic Wallet key item
        // value, so that value acts as a cap on earning.
        if (value > 0 && CurPlayer.CurrencyEpicCoins < Game.KeyItemM.GetKeyItemValue((int)E.KeyItems.WalletCapacity))
        {
            totaledEpicAccum += value;
        }
    }
    public void ModifyGold(int value)
    {
        // Only gains are queued; zero or negative values leave gold unchanged.
        if (value > 0)
        {
            totaledGoldAccum += value;
        }
    }
    public void ModifyXP(int value)
    {
        // At the level cap no XP is added.
        if (CurPlayer.level - 1 >= GameDetails.maxLevel)
        {
            return;
        }

        if (SaveDataManager.Settings.purchaseDoubleXP)
        {
            value *= 2;
        }

        xp += value;
        // Each pass spends the threshold of the current level, so with thresholds of 10 for level
        // 1 and 20 for level 2, 23 XP at level 1 leaves level 2 with 13.
        while (xp >= GameDetails.xpLevels[CurPlayer.level - 1])
        {
            xp -= GameDetails.xpLevels[CurPlayer.level - 1];
            CurPlayer.level += 1;
            CurPlayer.skillPoints += skillPointsLevel;
            // Passing the cap sets XP to the previous level's threshold and stops levelling.
            if (CurPlayer.level > GameDetails.maxLevel)
            {
                xp = GameDetails.xpLevels[CurPlayer.level - 2];
                break;
            }

            // Reaching level 2 pauses the clock and shows a tip whose close callback resumes it.
            if (CurPlayer.level == 2)
            {
                Game.Clock.Pause();
                TipDef tip = Game.Data.tips.tipData[4];
                Game.PopupM.SetActivePopup(E.PopupList.Info, false, false, new Action(ResumePopup)).GetComponent<PopupInfo>().SetValues(tip.title, tip.desc, tip.iconName);
            }

            // The level-up effects play only while the player is alive; the level and skill points
            // are granted either way.
            if (isAlive)
            {
                //fx level up
                Instantiate(Resources.Load("Prefabs/prefabLevelUp"), goPlayer.transform.position, Quaternion.identity);
                Game.UI.hud.EvaluateSkillButton();
                Controller.AnimCheer();
                Game.SoundM.Play2DSound(E.SoundList.PlayerLevelUp);
                Controller.PlayerBlast();
            }

        }
        // Updates the saved player object; this method doesn't write it to disk.
        CurPlayer.xp = xp;
    }
    public void CacheStaticAttribs()
    {
        for (int i = 0; i < GameDetails.attribCount; i++)
        {
            // Stores the full value of every attribute, status bonuses included, then saves to
            // disk.
            CurPlayer.staticAttribs[i] = GetAttribValue((E.Attribs)i);
        }
        SaveDataManager.SavePlayerData(false);
    }
    public void SetTargetPos(float newPos, float speed = 1)
    {
        // speed scales the per-second upward Translate in Tick, so 2 walks at two units per
        // second.
        targetPosSpeed = speed;
        targetPos = newPos;
    }
    public void StatusEffectBuff(E.Attribs attrib, float amount, bool isPercent, bool remove = false)
    {
        if (remove)
        {
            if (isPercent)
            {
                // A percent buff is taken from the attribute's value without status bonuses, so
                // 0.2 on a Damage of 10 adds 2; removal recomputes that value at removal time.
                statusEffectBonus[(int)attrib] -= GetAttribValue(attrib, false) * amount;
            }
            else
            {
                statusEffectBonus[(int)attrib] -= amount;
            }
        }
        else
        {
            if (isPercent)
            {
                statusEffectBonus[(int)attrib] += GetAttribValue(attrib, false) * amount;
            }
            else
            {
                statusEffectBonus[(int)attrib] += amount;
            }
        }

        // Rescales after every change so PlayerScale buffs show at once.
        SetScale();
    }
    public void ForceMovePlayer(Vector3 newPos, bool setTarget = false, float newTargetPos = 0)
    {
        goPlayer.transform.position = newPos;

        if (setTarget)
        {
            // The new target keeps the current walking speed.
            SetTargetPos(newTargetPos, targetPosSpeed);
        }
    }
    public void ResetCooldown(E.PlayerHUDActions action, int index = -1, bool setReady = false)
    {
        switch (action)
        {
            case E.PlayerHUDActions.Item:
                for (int i = 0; i < itemCooldowns.Length; i++)
                {
                    if (index == -1 || index == i)
                    {
                        int itemId = CurPlayer.curUseItems[i];
                        if (itemId != -1)
                        {
                            itemCooldowns[i] = setReady ? 0 : Game.UseItemM.GetItemCooldown(itemId);
                        }
                    }
                }
                break;
            case E.PlayerHUDActions.Spell:
                for (int i = 0; i < spellCooldowns.Length; i++)
                {
                    if (index == -1 || index == i)
                    {
                        int spellID = CurPlayer.curSpells[i];
                        if (spellID != -1)
                        {
                            spellCooldowns[i] = setReady ? 0 : Game.SpellM.GetSpellCooldown(spellID);
                        }
                    }
                }
                break;
            case E.PlayerHUDActions.Pet:
                petCooldown = setReady ? 0 : Game.PetM.GetPetCooldown(true);
                break;
        }
    }
    public void ResetSpecialCoolDown()
    {
        specialItemCooldown = Game.UseItemM.GetItemCooldown(specialItemId);
    }
    public void ResetAreaStats()
    {
        // Fresh arrays rather than cleared ones, so earlier references from GetAreaStats keep the
        // old values.
        areaStats = new float[4];
        runStats = new float[4];
    }
    public void GiveCurrency()
    {
        // Only what was earned since the last grant is added: 150 run gold with 100 already
        // granted adds 50, and a second call right after adds nothing.
        int goldDiff = gold - goldGranted;
        goldGranted += goldDiff;
        IncreaseCurrency(E.Currency.Gold, goldDiff);

        int epicDiff = currencyEpicCoins - currencyEpicCoinsGranted;
        currencyEpicCoinsGranted += epicDiff;
        IncreaseCurrency(E.Currency.Epic, epicDiff);
        // The balances are saved to disk once both currencies are added.
        SaveDataManager.SavePlayerData(false);
    }

    private void HandleDamageRequests()
    {
        float totalDamage = 0;
        float mBurnDamage = 0;
        float goldDamage = 0;
        // The whole stack is popped and summed by type, so order doesn't matter; plain damage,
        // mana burn and gold each get at most one label, and only if their total is above zero.
        while(damageStack.Count != 0)
        {
            DamageRequest request = damageStack.Pop();
            switch (request.type)
            {
                case E.DamageAbilities.MBurn:
                    mBurnDamage += request.damage;
                    break;
                case E.DamageAbilities.Steal:
                    goldDamage += request.damage;
                    break;
                default:
                    totalDamage += request.damage;
                    break;
            }
        }

        if(totalDamage > 0)
        {
            Game.UI.CreateDamageLabel(totalDamage, goPlayer.transform.position, GameDetails.GetColor(E.Colors.DamageRed));
        }

        if(mBurnDamage > 0)
        {
            Game.UI.CreateDamageLabel(mBurnDamage, goPlayer.transform.position, GameDetails.GetColor(E.Colors.ManaBlue));
        }

        if (goldDamage > 0)
        {
            ModifyGold((int)(-goldDamage));
            Game.UI.CreateDamageLabel(-goldDamage, goPlayer.transform.position, Color.yellow);
        }

        Game.UI.hud.UpdateStamina();
        Game.UI.hud.PopHeart();
        // Restarting the timer spaces the next flush at least DamageUpdateTime apart.
        CurDamageUpdateTime = DamageUpdateTime;
    }

    private void CheckDebugText()
    {
        // The text is built only while the debug option is on; the boss lines are added even when
        // no player is active.
        if (GetSettingsValue(E.MoreOptions.ShowDebugInfo))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[b]DEBUG INFO:[/b]");
            sb.Append("\n[b]Game Time:[/b] ").Append(Game.Clock.time.ToString());

            if (Game.playerActive)
            {
                sb.Append("\n[b]Level State:[/b] ").Append(Game.LevelM.activeState.ToString());
                sb.Append("\n[b]Boss Active:[/b] ").Append(Game.LevelM.activeBoss == null ? "False" : "True");
                sb.Append("\n[b]WeaponDmgType:[/b]").Append(Game.PlayerM.GetAttribValue(E.Attribs.WeaponDamageMagic));
                if (Game.DailyDungeon != null)
                {
                    sb.Append("\n[b]ShowDailyDung:[/b] ").Append(Game.DailyDungeon.showDailyDungeonHub.ToString());
                    sb.Append("\n[b]AtDailyDung:[/b] ").Append(Game.PlayerM.atDailyDungeonHub.ToString());
                    sb.Append("\n[b]DailyDungeonDist:[/b] ").Append(Game.DailyDungeon.totalAccumulatedDist);
                    sb.Append("\n[b]UseRelativeSpeed:[/b] ").Append(useRelativeSpeed.ToString());
                }
                sb.Append("\n[b]TargetPos:[/b] ").Append(targetPos);
                sb.Append("\n[b]EnemiesAP:[/b] ").Append(Game.LevelM.enemiesAtPlayer.ToString());
                sb.Append("\n[b]HitByEnemyCount:[/b] ").Append(hitByEnemyCount);
            }

            if (Game.LevelM.activeBoss != null)
            {
                Boss boss = Game.LevelM.activeBoss;

                sb.AppendFormat("\n[b]HP %:[/b] {0}\n[b]Phase:[/b] {1}\n[b]State:[/b] {2}\n[b]Index:[/b] {3}\n[b]Pos:[/b] {4}\n[b]State Time 1:[/b] {5}\n[b]State Time 2:[/b] {6}",
                                    (Mathf.Round(boss.bossController.enemy.GetLifePercent() * 10f) / 10f).ToString(),
                                    boss.bossController.curPhase,
                                    boss.activeState.stateName,
                                    boss.bossController.enemy.moveIndex,
                                    transform.position,
                                    boss.activeState.stateTimer,
                                    boss.activeState.stateTimer2);
            }

            Game.UI.hud.UpdateDebugText(sb.ToString());
        }

        // Clearing the flag above 10% health lets the ghost knight proc fire again the next time
        // health falls to 10%.
        if (GetStaminaPercent() > 0.1)
        {
            lowHpGhostKnight = false;
        }
    }

    public bool ResistAilmentCheck()
    {
        //roll for resist ailment
        bool resistSuccess = UnityEngine.Random.Range(0, 101) < GetAttribValue(E.Attribs.ResistAilment);
        if (resistSuccess)
        {
            Game.UI.hud.ShowEffectText("Resist!", GameDetails.GetColor(E.Colors.CautionYellow));
            Game.SoundM.Play2DSound(E.SoundList.PlayerResisted);
        }
        return resistSuccess;
    }
    public bool CheckLuck(int amount = 100)
    {
        // The integer Range excludes amount, so Luck 10 with the default 100 passes on rolls 0 to
        // 10, 11 in 100.
        return (UnityEngine.Random.Range(0, amount) <= GetAttribValue(E.Attribs.Luck));
    }
    private void CheckHitProcs(BattleObject _source = null)
    {
        //not truly a ALWAYS, instead uses RPG concept of "Proc" where it occurs randomly
        //based on checking it when [insert event here].
        //FireBall - General Attack
        int rand = UnityEngine.Random.Range(0, 100);
        if (rand < GetAttribValue(E.Attribs.AutoHitFireball))
        {
            Game.SpellM.UseSpell(3, true, 4);
            Game.UI.hud.ShowEffectText("Auto Fireball!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //Haste if you take damage. Basically haste to get away
        if (Utils.RollChance(GetAttribValue(E.Attribs.AutoHaste), 0f))
        {
            Game.SpellM.UseSpell(4, true, 4);
            Game.UI.hud.ShowEffectText("Auto Haste!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //MagicMissile - General Attack
        rand = UnityEngine.Random.Range(0, 100);
        if (rand < GetAttribValue(E.Attribs.AutoHitMagicMissile))
        {
            Game.SpellM.UseSpell(1, true, 4);
            Game.UI.hud.ShowEffectText("Auto Missile!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //Barrier
        rand = UnityEngine.Random.Range(0, 100);
        if (rand < GetAttribValue(E.Attribs.AutoHitBarrier))
        {
            Game.SpellM.UseSpell(0, true, 4);
            Game.UI.hud.ShowEffectText("Auto Barrier!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //Burn
        rand = UnityEngine.Random.Range(0, 100);
        if (_source != null)
        {
            Enemy enemy = Game.GetMappedEnemy(_source.gameObject);
            if (enemy != null && rand < GetAttribValue(E.Attribs.AutoHitBurn))
            {
                Game.StatusEffectM.AddCreatureEffect(enemy, 1);
                Game.UI.hud.ShowEffectText("Auto Burn!", GameDetails.GetColor(E.Colors.DarkPurple));
            }
        }

        //SmokeBomb
        if (Utils.RollChance(GetAttribValue(E.Attribs.AutoSmokeBomb), 0f))
        {
            Game.UseItemM.UseItem((int)E.UseItemTypes.SmokeBomb, true);
            Game.UI.hud.ShowEffectText("Auto Smoke Bomb!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //holy
        if (Utils.RollChance(GetAttribValue(E.Attribs.AutoHitHoly), 0f))
        {
            Game.SpellM.UseSpell(8, true, 4);
            Game.UI.hud.ShowEffectText("Auto Holy!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //berserk
        if (Utils.RollChance(GetAttribValue(E.Attribs.AutoHitBerserk), 0f))
        {
            Game.SpellM.UseSpell(6, true, 4);
            Game.UI.hud.ShowEffectText("Auto Berserk!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //Frost
        if(Utils.RollChance(GetAttribValue(E.Attribs.AutoHitFrost), 0f) && _source != null)
        {
            Enemy enemy = Game.GetMappedEnemy(_source.gameObject);
            Game.StatusEffectM.AddCreatureEffect(enemy, 0); //Frost Status Effect ID is 0
            Game.UI.hud.ShowEffectText("Auto Frost!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //Ninjitsu
        if (Utils.RollChance(GetAttribValue(E.Attribs.AutoHitNinjitsu), 0f))
        {
            Game.SpellM.UseSpell(14, true, 4);
            Game.UI.hud.ShowEffectText("Auto Ninjitsu!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //Auto Bomb
        if(Utils.RollChance(GetAttribValue(E.Attribs.AutoHitBomb), 0f))
        {
            Game.UseItemM.UseItem((int)E.UseItemTypes.Bomb, true);
            Game.UI.hud.ShowEffectText("Auto Bomb!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //Tornado
        if(Utils.RollChance(GetAttribValue(E.Attribs.AutoHitTornado), 0f))
        {
            Game.SpellM.UseSpell(16, true, 4);
            Game.UI.hud.ShowEffectText("Auto Tornado!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //Lightning
        if(Utils.RollChance(GetAttribValue(E.Attribs.AutoHitLightning), 0f))
        {
            Game.SpellM.UseSpell(9, true, 4);
            Game.UI.hud.ShowEffectText("Auto Lightning!", GameDetails.GetColor(E.Colors.DarkPurple));
        }

        //auto berserk
        if (GetStaminaPercent() <= 0.2f)
        {
            if (Utils.RollChance(GetAttribValue(E.Attribs.LowHPBerserk), 0f))
            {
                Game.SpellM.UseSpell(6, true, 4);
                Game.UI.hud.ShowEffectText("Auto Berserk!", GameDetails.GetColor(E.Colors.DarkPurple));
            }
        }

        //ghost knight
        if (GetStaminaPercent() <= 0.1f)
        {
            if (((int)Game.PlayerM.GetAttribValue(E.Attribs.LowHPGhostKnight) > 0) && !lowHpGhostKnight)
            {
                // The attribute value is passed as the spell level.
                Game.SpellM.UseSpell(12, true, (int)Game.PlayerM.GetAttribValue(E.Attribs.LowHPGhostKnight));
                lowHpGhostKnight = true;
            }
        }

        //random spell
        rand = UnityEngine.Random.Range(0, 100);
        if (rand < GetAttribValue(E.Attribs.AutoHitSpell))
        {
            Game.SpellM.DoRandomOwnedSpell();
            Game.UI.hud.ShowEffectText("Auto Spell!", GameDetails.GetColor(E.Colors.DarkPurple));
        }
    }

    bool ReviveCheck()
    {
        int rand = UnityEngine.Random.Range(0, 100);
        // Rolls 0 to 99, so ReviveChance 25 gives a 25% chance, while reviveCount is below
        // ReviveLimit (50 from Init).
        if (rand < GetAttribValue(E.Attribs.ReviveChance) && reviveCount < GetAttribValue(E.Attribs.ReviveLimit))
        {
            reviveCount++;
            Revive();
            return true;
        }
        return false;
    }
    void WatchedAd()
    {
        // The revive runs as a coroutine so it can wait before acting.
        StartCoroutine(WatchedAdCR());
    }

    public void ComboCheck()
    {
        // When the window closes, a combo of 4 or more is announced and may set the lifetime
        // record; then the count resets.
        if (comboTimer > 0)
        {
            comboTimer -= Game.Clock.deltaTime;
            if (comboTimer <= 0)
            {
                comboTimer = 0;
                if (comboCur >= 4)
                {
                    Game.UI.hud.ShowEffectText(comboCur.ToString() + "x COMBO!", GameDetails.GetColor(E.Colors.ManaBlue));
                    Game.UI.hud.ScreenSplat();
                    if (comboCur > CurPlayer.statsOverall[(int)E.StatsOverall.HighestCombo])
                    {
                        CurPlayer.statsOverall[(int)E.StatsOverall.HighestCombo] = comboCur;
                    }
                }
                ModifyCombo(true);
            }
        }
    }

    public bool AtTargetPosition(float accuracy)
    {
        // Only the distance still to climb is compared, so a player above the target counts as
        // arrived.
        return (targetPos - goPlayer.transform.position.y) <= accuracy;
    }
    public bool AtTargetPosition()
    {
        // Same test with a fixed tolerance of 0.01.
        return (targetPos - goPlayer.transform.position.y) <= 0.01f;
    }

    IEnumerator WatchedAdCR()
    {
        // WaitForSeconds uses Unity's time, not Game.Clock, so the one-second wait passes while
        // the game clock is paused.
        yield return new WaitForSeconds(1f);
        deathAdCounts++;
        Revive();
        MetricTrigger((int)E.Metrics.WatchedAdGetRevive);
        Analytics.CustomEvent("AD Watch - Revive", new Dictionary<string, object>
        {
            {"Watched Ad", true },
        });

        Game.Ads.totalOptionalAdsWatched++;
    }
    IEnumerator GameOverWipe()
    {
        // Only a living player gets the wipe; isAlive ends false either way.
        if (isAlive)
        {
            Game.Clock.Resume();
            Game.PetM.DestroyPet();
            Game.SoundM.Play2DSound(E.SoundList.PlayerDeath);
            Game.SoundM.SetMusicTrack(E.MusicList.Death);

            // Input is blocked during the 1.75-second red wipe and given back after StopGame; the
            // attributes are cached and saved before the game stops.
            Game.PlayerM.Controller.canPlayerInput = false;
            CacheStaticAttribs();
            Game.UI.EndAreaWipe(100f, 2000f, new Color(1, 0.1f, 0.1f));
            yield return new WaitForSeconds(1.75f);
            Game.UI.EndAreaWipeReset();
            Game.StopGame();
            Game.PlayerM.Controller.canPlayerInput = true;
        }
        isAlive = false;
    }
    IEnumerator DeathSlowdown(bool adVisible, bool reviveCheck = true)
    {
        // Only the first call acts; later calls while dying end at once.
        if (!isDying)
        {
            Game.SoundM.Play2DSound(E.SoundList.LichLaugh);
            Controller.AirstreamCheck();
            isDying = true;
            Controller.IsStunned = false;
            Controller.AnimSpeed(1);
            Controller.AnimDeath();
            Controller.CheckCharge();
            // Speed falls by 4 units per second of game time while distance keeps growing, so a
            // speed of 2 takes about half a second to stop.
            while (RelativeSpeed > 0.1f)
            {
                RelativeSpeed -= Game.Clock.deltaTime * 4;
                Game.ModifyDistance(RelativeSpeed * Game.Clock.deltaTime);
                yield return null;
            }
            yield return new WaitForSeconds(0.3f);
            RelativeSpeed = 0;

            // A successful revive ends the sequence here, before any ad offer.
            if (reviveCheck && ReviveCheck())
            {
                yield break;
            }
            // The ad revive is offered only once per run, from level 3, when a video ad is ready
            // and the caller allowed it; the clock stays paused until the player chooses.
            if (GameDetails.deathAdForHeal && deathAdCounts == 0 && CurPlayer.level >= 3
                && Game.Ads.IsVideoReady(Game.Ads.GetAdNetwork(AdType.Video)) && adVisible)
            {
                Game.Clock.Pause();
                Game.PopupM.CreateConfirmation(new object[] { "REVIVE", "Would you like to watch a video ad to revive?" },
                    false,
                    () =>
                    {
                        ServerManager.ReportMetric(E.MetricType.WatchedAdReviveYes, 1);
                        ChoseAd();
                    },
                    () =>
                    {
                        ServerManager.ReportMetric(E.MetricType.WatchedAdReviveNo, 1);
                        GameOverWipeNow();
                    }, null);
            }
            else
            {
                // Without the offer, the run ends through the wipe at once.
                Analytics.CustomEvent("AD Watch - Revive", new Dictionary<string, object>
                {
                    {"Watched Ad", false },
                });
                StartCoroutine(GameOverWipe());
            }
        }

        yield break;
    }
}
