/*
 * Runs one enemy's life in battle: setup and level scaling, per-frame behaviour, contact with the
 * player, taking damage, attacking and giving back pooled UI. Init must run before Tick, because
 * Init builds the status-effect list and array, resets the per-spawn flags and picks the movement
 * pattern that the update methods read. Each Tick first applies any damage queued on damageStack,
 * then moves the HP bar and attack symbol, then runs the stationary or moving update. Contact is
 * found by CheckAtPlayer, which slows or stops the player and keeps the level's count of enemies
 * touching the player. TakeDamage either applies modifiers and hp loss at once or queues a request
 * for ProcessDamage to apply on the next Tick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class Enemy : BattleObject
{
    /// <summary>
    /// Seconds between poison ticks in CheckStatusAilments: a tick fires once dotTimer passes 0.25,
    /// so about four per second. The same 0.25 is also the fallback knockback force when the player
    /// has no knockback attribute.
    /// </summary>
    const float dotThreshold = 0.25f;
    /// <summary>
    /// How many seconds before a melee attack the symbol is shown. With an attack rate of 2 s, the
    /// symbol shows at 1.8 s and the attack fires at 2.0 s.
    /// </summary>
    const float attackSymbolBuffer = 0.2f;

    /// <summary>
    /// Set together by SetLife. After that only hp changes, and maxHP stays the divisor for
    /// GetLifePercent and the top value of the HP bar.
    /// </summary>
    [NonSerialized]
    private float hp;
    [NonSerialized]
    private float maxHP;

    /// <summary>
    /// Counts AttackPlayer calls since Init. While it is zero, AttackCheck divides the attack rate
    /// by 4, so the first hit comes early.
    /// </summary>
    [NonSerialized]
    private int attackCount;
    /// <summary>
    /// Seed of the last weapon hit that got the weapon bonuses. A request with the same seed skips
    /// the whole weapon block, including crits and knockback in TakeDamage. Init does not reset it.
    /// </summary>
    [NonSerialized]
    private int lastAttackSeed;
    /// <summary>
    /// Shared by melee (AttackCheck) and timed ranged attacks (RangeAttackCheck(true)). Both add
    /// frame time to it, and it is reset by Init, AttackPlayer and each timed shot.
    /// </summary>
    [NonSerialized]
    private float attackTimer;

    /// <summary>
    /// Grows only while at least one status effect is active, and goes back to zero each time a
    /// poison tick fires.
    /// </summary>
    [NonSerialized]
    private float dotTimer;
    /// <summary>
    /// Stun adds seconds to it. It only counts down while Update_Enemy finds the state to be
    /// Stunned.
    /// </summary>
    [NonSerialized]
    private float stunTimer;

    /// <summary>
    /// Indexed by E.StatusEffects and rebuilt to GameDetails.statusEffectCount entries in each
    /// Init. SetAttribute changes it, and a nonzero DoT entry turns poison ticks on.
    /// </summary>
    [NonSerialized]
    public float[] statusAttribs;
    /// <summary>
    /// Each entry's timeRemaining is counted down in CheckStatusAilments. Removal is handed to
    /// Game.StatusEffectM by list index.
    /// </summary>
    [NonSerialized]
    public List<StatusEffectDef> curStatusEffects;

    /// <summary>
    /// While above zero, TakeDamage returns at once. It counts down only in the Moving and Stunned
    /// states of Update_Enemy.
    /// </summary>
    [NonSerialized]
    public float invincTimer;
    /// <summary>
    /// Blend factor from white to Game.DamageColor. A landed hit sets it to 0.5, and it fades at
    /// 1.85 per second, so about 0.27 s. Init sets 0.01 so the next CheckFlashDamage runs once and
    /// leaves the color at pure white.
    /// </summary>
    [NonSerialized]
    public float flashAmount;

    /// <summary>
    /// Anchor the HP bar follows, found in Awake. When it is missing, UpdateHPBarsAndAtkSymbols
    /// uses this object's transform.
    /// </summary>
    [NonSerialized]
    public Transform hpBarT;
    /// <summary>
    /// Looked up the first time it is needed and then kept, so later Init calls reuse the found
    /// child.
    /// </summary>
    [NonSerialized]
    public Transform deathSpriteT;
    [NonSerialized]
    public Transform attackSymbolT;

    /// <summary>
    /// Both elements are borrowed from UIManager pools and handed back by PoolUIElements. The
    /// fields are nulled there so nothing keeps driving a returned element.
    /// </summary>
    [NonSerialized]
    public cmpEnemyHPBar hpBarUI;
    [NonSerialized]
    public CmpAttackSymbol attackSymbolUI;
    /// <summary>
    /// Makes PoolUIElements return the elements only once per spawn. Init sets it back to false.
    /// </summary>
    [NonSerialized]
    public bool pooledUIElements;

    [NonSerialized]
    private Material rendererMaterial;
    /// <summary>
    /// Makes a stationary blocker hit and stop the player only once per spawn.
    /// </summary>
    [NonSerialized]
    private bool stoppedPlayer;

    /// <summary>
    /// Filled by TakeDamage when GameDetails.UseEnemyDamageStack is on, and emptied by
    /// ProcessDamage at the start of the next Tick while alive. It is created with the object, not
    /// in Init.
    /// </summary>
    [NonSerialized]
    private Stack<EnemyDamageRequest> damageStack = new Stack<EnemyDamageRequest>();



    private PlayerManager PlayerM { get { return Game.PlayerM; } }



    #region Init
    /// <summary>
    /// Runs once per object, before any Init. It caches the "dummyHPBar" child under sprite as the
    /// HP bar anchor, along with the renderer's material.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        hpBarT = sprite.FindChild("dummyHPBar");
        // In Unity, reading renderer.material gives this renderer its own material instance.
        rendererMaterial = renderer.material;
    }

    /// <summary>
    /// Setting both values makes GetLifePercent return 1 right after this call.
    /// </summary>
    public void SetLife(float amount)
    {
        hp = amount;
        maxHP = amount;
    }

    public float GetLife()
    {
        return hp;
    }

    /// <summary>
    /// Prepares a spawn. It sets spawnedLevel from the game mode, scales the definition's
    /// attributes by that level, sets life and melee damage, announces rare enemies, resets
    /// per-spawn state, takes pooled UI and picks a random movement pattern. OnSpawn is called
    /// last, once everything is ready.
    /// </summary>
    public override void Init(BattleObjectDef _definition, int level = 1)
    {
        // Points the inherited enemy field at this object before base.Init. The rest of Init reads
        // the UI fields through it.
        enemy = this;

        base.Init(_definition, level);

        GameModeDef modeDef = Game.ActiveGameMode;
        // Adds level growth by mode. Example with enemyLevelGrowth 2: at completionLoops 0,
        // DailyDungeon adds 2, Hero adds 2 and other modes add 0. At completionLoops 1, they add
        // 2, 4 and 2.
        switch (modeDef.gameType)
        {
            case E.GameModes.DailyDungeon:
                spawnedLevel += modeDef.enemyLevelGrowth;
                break;
            case E.GameModes.Hero:
                spawnedLevel += modeDef.enemyLevelGrowth * (Game.LevelM.completionLoops + 1);
                break;
            default:
                spawnedLevel += modeDef.enemyLevelGrowth * Game.LevelM.completionLoops;
                break;
        }

        // In master modes, each map-node status step above 1 adds one more growth. Example: status
        // 3 with growth 2 adds 4.
        if (Game.ActiveGameMode.isMaster)
        {
            MapNodeDef mapNodeDef = Game.ActiveMapNode;
            if (mapNodeDef.GetStatus() > 1)
            {
                spawnedLevel += modeDef.enemyLevelGrowth * (mapNodeDef.GetStatus() - 1);
            }
        }

        pooledUIElements = false;

        // The two arrays must line up one to one. Each attribute gains growthRate × (level − 1)
        // and is written back into definition.attribs. Example: attribute 10 with rate 3 at level
        // 4 becomes 19. Level 1 adds nothing.
        Assert.IsTrue(definition.attribs.Length == definition.growthRates.Length);
        for (int i = 0; i < definition.attribs.Length; i++)
        {
            definition.attribs[i] += definition.growthRates[i] * (spawnedLevel - 1);
        }

        // Life and melee damage come from the attributes just scaled, so they must be read after
        // the growth loop.
        SetLife(definition.AttribHP);
        definition.damData.damage = definition.AttribDamage;

        // Only moving, non-boss enemies of non-Normal rarity get an HP bar shown at spawn, a sound
        // and a slide-out banner. Other enemies get a bar only once a hit leaves them alive.
        if (!definition.IsStationary() && !definition.IsBoss() && definition.rarity != (int)E.EnemyRarity.Normal)
        {
            if (!enemy.hpBarUI)
            {
                enemy.hpBarUI = UIManager.GetEnemyHPBar();
            }
            enemy.hpBarUI.Activate(definition.rarity);
            // The shown current value is never below 1, so a bar never starts out looking empty.
            enemy.hpBarUI.SetValue(Mathf.Max(enemy.GetLife(), 1f), enemy.GetLife());

            Game.SoundM.Play2DSound(E.SoundList.AreaComplete, 0.75f, 1f);

            // Elite gets its own text, and any other non-Normal rarity gets "Rare Monster!".
            string txt = definition.rarity == (int)E.EnemyRarity.Elite ? "Elite Monster!" : "Rare Monster!";
            Game.UI.ShowTextSlideout(txt);
        }

        // Both melee and projectile damage records point back at this enemy, so hits on the player
        // are traced to it.
        definition.damData.source = this;
        definition.projDamData.source = this;

        // Hides the death sprite and shows the main renderer, so a reused enemy starts out
        // visible.
        if (definition.hasDeathSprite)
        {
            if (enemy.deathSpriteT == null)
            {
                enemy.deathSpriteT = transform.FindChild("sprite_death");
            }
            enemy.deathSpriteT.gameObject.SetActive(false);
            renderer.gameObject.SetActive(true);
        }

        // Resets per-spawn combat and movement flags, so nothing from a previous life carries
        // over.
        stoppedPlayer = false;
        flashAmount = 0.01f;
        attackTimer = 0f;
        attackCount = 0;
        canMove = true;
        stopMovement = false;

        // New containers on each Init drop any status effects left from a previous life.
        curStatusEffects = new List<StatusEffectDef>();
        statusAttribs = new float[GameDetails.statusEffectCount];

        // A BossController component is what makes bossCon set. The damage paths then forward hits
        // to it and update the boss HP display.
        BossController controller = GetComponent<BossController>();
        if(controller)
        {
            //boss
            bossCon = controller;
        }

        // The symbol anchor child is looked up once and then kept. A symbol element is taken from
        // the pool on each Init where the anchor exists, and it stays hidden until AttackCheck
        // activates it.
        if(attackSymbolT == null)
        {
            attackSymbolT = sprite.FindChild("attackSymbol");
        }
        if(attackSymbolT != null)
        {
            attackSymbolUI = UIManager.GetEnemyAtkSymbol();
            attackSymbolUI.gameObject.SetActive(false);
        }

        // Random.Range with ints excludes the upper bound, so any index into definition.movement
        // can be chosen. The movement array must hold at least one entry, and the chosen pattern
        // must hold at least one position.
        moveIndex = 0;
        int randMovIndex = UnityEngine.Random.Range(0, definition.movement.Length);
        moveData = definition.movement[randMovIndex];
        curMovePos = moveData.movePos;
        curTarget = moveData.movePos[moveIndex];

        // Called only after all state above is ready.
        OnSpawn();
    }
    #endregion

    #region Update
    /// <summary>
    /// Queued damage is applied first and only while alive, so hp, death and the HP bar are up to
    /// date before this frame's movement and attacks.
    /// </summary>
    public override void Tick(bool isPlayerDead)
    {
        if(isAlive)
        {
            if(GameDetails.UseEnemyDamageStack)
            {
                if(damageStack.Count > 0)
                {
                    ProcessDamage();
                }
            }
            UpdateHPBarsAndAtkSymbols();
        }

        if(definition.IsStationary())
        {
            Update_Stationary(isPlayerDead);
        }
        else
        {
            Update_Enemy(isPlayerDead);
        }
    }

    /// <summary>
    /// The HP bar follows its anchor, or this transform if there is none. The attack symbol is
    /// ticked and moved only when both the element and its anchor exist.
    /// </summary>
    private void UpdateHPBarsAndAtkSymbols()
    {
        if(hpBarUI)
        {
            Transform hpT = (hpBarT != null) ? hpBarT : transform;
            UIManager.UIFollowTarget(hpBarUI.transform, hpT, Vector3.zero);
        }

        if(attackSymbolUI && attackSymbolT)
        {
            attackSymbolUI.Tick();
            UIManager.UIFollowTarget(attackSymbolUI.transform, attackSymbolT, Vector3.zero);
        }
    }

    /// <summary>
    /// The state is recomputed every frame: Idle when the player or this enemy is dead, otherwise
    /// Moving. Stationary enemies only drift down and flash. They run no status effects and no
    /// invincibility countdown.
    /// </summary>
    private void Update_Stationary(bool isPlayerDead)
    {
        bool skipLogic = isPlayerDead || !isAlive;
        // The state is overwritten here, so SetState or Stun has no lasting effect on a stationary
        // enemy.
        state = skipLogic ? EnemyState.Idle : EnemyState.Moving;
        switch(state)
        {
            case EnemyState.Idle:
                if(PlayerM.useRelativeSpeed)
                {
                    transform.Translate(Vector3.down * PlayerM.RelativeSpeed * Game.Clock.deltaTime);
                }
                break;
            case EnemyState.Moving:
                CheckFlashDamage();
                CheckMovement_Stationary();
                break;
        }
    }

    /// <summary>
    /// Unlike the stationary path, the state is only forced to Idle. Otherwise it stays whatever
    /// was last set, such as Attacking by AttackPlayer. Item spawn types are always Idle here, so
    /// this path only drifts them down.
    /// </summary>
    private void Update_Enemy(bool isPlayerDead)
    {
        bool skipLogic = isPlayerDead || !isAlive || definition.GetSpawnType() == E.SpawnTypes.Item;
        if(skipLogic)
        {
            SetState(EnemyState.Idle, false);
        }

        switch(state)
        {
            case EnemyState.Idle:
                if(PlayerM.useRelativeSpeed)
                {
                    transform.Translate(Vector3.down * PlayerM.RelativeSpeed * Game.Clock.deltaTime);
                }
                break;
            case EnemyState.Attacking:
                // Waits until Utils.GetNumTimesPlayed reports at least one play on animator layer
                // 0, then goes back to Moving with the Idle animation.
                int numTimesPlayedAttack = Utils.GetNumTimesPlayed(animator, 0);
                if(numTimesPlayedAttack >= 1)
                {
                    state = EnemyState.Moving;
                    Play("Idle");
                }
                break;
            case EnemyState.Moving:
            case EnemyState.Stunned:
                CheckFlashDamage();
                CheckStatusAilments();

                // Invincibility runs down in both Moving and Stunned, so a stun does not lengthen
                // it.
                if(invincTimer > 0f)
                {
                    invincTimer -= Game.Clock.deltaTime;
                }

                // A stunned enemy does not move, attack or run contact checks. It only counts down
                // stunTimer.
                if(state == EnemyState.Moving)
                {
                    CheckMovement_Enemy();
                }
                else
                {
                    if(stunTimer > 0f)
                    {
                        stunTimer -= Game.Clock.deltaTime;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Away from the player, it counts moveTimer and drifts down at the player's relative speed. In
    /// contact, a blocker hits and stops the player once per spawn. Non-blocking stationary enemies
    /// are handled inside CheckAtPlayer, which returns false for them.
    /// </summary>
    public void CheckMovement_Stationary()
    {
        if(!CheckAtPlayer())
        {
            moveTimer += Game.Clock.deltaTime;

            if(PlayerM.useRelativeSpeed)
            {
                transform.Translate(Vector3.down * PlayerM.RelativeSpeed * Game.Clock.deltaTime);
            }
        }
        else
        {
            if(!stoppedPlayer)
            {
                if(definition.StopsPlayer())
                {
                    stoppedPlayer = true;
                    PlayerM.Controller.HitSomething(gameObject, 0f);
                    PlayerM.TakeDamage(definition.damData);
                }
            }
        }
    }

    /// <summary>
    /// Walks the chosen pattern while not touching the player. Each time MoveToward returns true,
    /// it may fire the waypoint's ranged attack once (guarded by didRangeAttack). It then moves to
    /// the next position once moveTimer passes that waypoint's delay. Example: with positionDelay
    /// [1.5, 3], index 0 advances once moveTimer is above 1.5. In contact, it runs the melee timer.
    /// Bosses skip the walking and melee here.
    /// </summary>
    public void CheckMovement_Enemy()
    {
        bool isBoss = definition.IsBoss();

        if(!CheckAtPlayer())
        {
            moveTimer += Game.Clock.deltaTime;

            if(!isBoss)
            {
                if(!stopMovement)
                {
                    if(MoveToward(GetModifiedSpeed(), curTarget))
                    {
                        if(!didRangeAttack)
                        {
                            RangeAttackCheck();
                        }

                        // Waypoints beyond positionDelay's length never advance.
                        if(moveIndex < moveData.positionDelay.Length)
                        {
                            if(moveTimer > moveData.positionDelay[moveIndex])
                            {
                                IncrementMovePos();
                            }
                        }
                    }
                }
                else
                {
                    if(PlayerM.useRelativeSpeed)
                    {
                        transform.Translate(Vector3.down * PlayerM.RelativeSpeed * Game.Clock.deltaTime);
                    }
                }
            }

            // Contact is checked again after moving, so arrival is handled on the same frame. A
            // blocking non-boss damages the player, and an item calls DeathEffect.
            if(CheckAtPlayer() && !stopMovement)
            {
                if(definition.StopsPlayer() && !isBoss)
                {
                    PlayerM.Controller.HitSomething(gameObject, 0f);
                    PlayerM.TakeDamage(definition.damData);
                }

                if(definition.GetSpawnType() == E.SpawnTypes.Item)
                {
                    DeathEffect(-1, false);
                }
            }

            // Enemies held by stopMovement fire on a timer, provided they have a projectile
            // prefab.
            if(stopMovement)
            {
                if(!Utils.IsNullOrEmpty(definition.projPrefab))
                {
                    RangeAttackCheck(true);
                }
            }
        }
        else
        {
            // Only Enemy spawn types with positive damage fight in melee. Items and zero-damage
            // enemies just stay in contact.
            if(!isBoss)
            {
                if(definition.GetSpawnType() == E.SpawnTypes.Enemy && definition.AttribDamage > 0f)
                {
                    AttackCheck();
                }
            }
        }
    }
    #endregion

    #region Death
    /// <summary>
    /// UI goes back to the pools before the base death handling runs.
    /// </summary>
    public override void OnDeath()
    {
        PoolUIElements();

        base.OnDeath();
    }

    /// <summary>
    /// The flag makes repeat calls in one life do nothing.
    /// </summary>
    public void PoolUIElements()
    {
        if(!pooledUIElements)
        {
            pooledUIElements = true;
            if(hpBarUI)
            {
                UIManager.PoolEnemyHPBar(hpBarUI);
                hpBarUI = null;
            }

            if(attackSymbolUI)
            {
                UIManager.PoolEnemyAtkSymbol(attackSymbolUI);
                attackSymbolUI = null;
            }
        }
    }
    #endregion

    /// <summary>
    /// Contact means being within 0.75 units of the player, tested as squared distance ≤ 0.5625.
    /// The method keeps LevelM's count of enemies at the player by comparing with the previous
    /// result. It can also end items and non-blocking stationary enemies through DeathEffect, and
    /// it slows or stops the player. It returns false for a non-blocking stationary enemy even
    /// though atPlayer is set true.
    /// </summary>
    public bool CheckAtPlayer()
    {
        bool wasAt = atPlayer;

        float sqrDist = (transform.position - PlayerM.goPlayer.transform.position).sqrMagnitude;
        const float atThreshold = 0.75f * 0.75f;
        atPlayer = sqrDist <= atThreshold;

        if(!atPlayer)
        {
            if(wasAt)
            {
                Game.LevelM.ModifyEnemiesAtPlayer(-1);
            }
        }
        else
        {
            // Touching an item makes the player cheer, then ends the item.
            if(definition.GetSpawnType() == E.SpawnTypes.Item)
            {
                PlayerM.Controller.AnimCheer();
                DeathEffect(-1, false);
            }
            else if(definition.GetSpawnType() == E.SpawnTypes.Enemy)
            {
                if(definition.IsStationary())
                {
                    if(!definition.StopsPlayer())
                    {
                        // hitPlayer makes the hit, the slowdown and DeathEffect happen only once.
                        if(!hitPlayer)
                        {
                            hitPlayer = true;
                            PlayerM.Controller.HitSomething(gameObject, definition.AttribSlowDownRate);

                            DeathEffect(-1, true);
                        }
                        return false;
                    }
                }
                else if(!definition.IsBoss())
                {
                    // Runs on every call made while in contact, so the slowdown compounds.
                    // Example: a rate of 0.2 leaves 0.8 of the speed after one call and 0.64 after
                    // two.
                    PlayerM.Controller.curSpeed *= 1f - definition.AttribSlowDownRate;
                    if(!wasAt)
                    {
                        // The count goes up only on the call where contact starts.
                        Game.LevelM.ModifyEnemiesAtPlayer(1);
                    }
                }
            }

            // Blocking enemies zero the player's speed on every call in contact, after any
            // slowdown above.
            if(definition.StopsPlayer())
            {
                PlayerM.Controller.curSpeed = 0f;
            }
        }

        return atPlayer;
    }

    #region Damage & Attacks
    /// <summary>
    /// Example: from 0.5 at 60 fps, the amount drops by about 0.031 each frame and reaches zero
    /// after about 17 frames. The color is set from the updated value, so it ends at pure white.
    /// </summary>
    private void CheckFlashDamage()
    {
        if(flashAmount > 0f)
        {
            flashAmount = Mathf.Max(flashAmount - 1.85f * Game.Clock.deltaTime, 0f);
            renderer.color = Color.Lerp(Color.white, Game.DamageColor, flashAmount);
        }
    }

    /// <summary>
    /// Runs only while some effect is active. While the DoT entry is nonzero, it deals the player's
    /// poison damage each time dotTimer passes 0.25 s. Then it counts down every effect and asks
    /// StatusEffectM to remove the ones that have run out.
    /// </summary>
    private void CheckStatusAilments()
    {
        int activeAttributeEffects = curStatusEffects.Count;
        if (activeAttributeEffects > 0)
        {
            dotTimer += Game.Clock.deltaTime;

            if(statusAttribs[(int)E.StatusEffects.DoT] != 0f)
            {
                if (dotTimer > dotThreshold)
                {
                    dotTimer = 0f;

                    // Poison uses attackType −1, which skips dodge and resistances. With the
                    // damage stack on, this only queues a request.
                    TakeDamage(PlayerM.GetAttribValue(E.Attribs.PoisonDamage), -1, -1, false);
                }
            }

            for(int i = 0; i < curStatusEffects.Count; ++i)
            {
                curStatusEffects[i].timeRemaining -= Game.Clock.deltaTime;
                if(curStatusEffects[i].timeRemaining <= 0f)
                {
                    Game.StatusEffectM.RemoveCreatureEffect(this, i);
                }
            }
        }
    }

    /// <summary>
    /// Entry point for all damage. attackType −1 is generic, 0 and 1 can be dodged and use
    /// abilities[0] as resistance, Magic uses abilities[1], and Field has no modifiers. A weapon
    /// hit with a new seed also gets area, target, weapon, health, crit and instant-kill modifiers.
    /// Without the stack, hp changes here. With it, only a request is queued.
    /// </summary>
    public void TakeDamage(float damage, int attackType=-1, int attackSeed=-1, bool showHitAnim=true, bool wasFromWeapon = false)
    {
        bool doDamage = invincTimer <= 0f && isAlive && (definition.GetSpawnType() != E.SpawnTypes.Item);

        //NOTE 2023-02-09
        // We are primarily managing enemy damage through a this per-enemy stack
        // However, some UI and other things are not being done except in this current function
        // so instead of trimming down the overall enemy code here and worry about damage stack only,
        // let's just duplicate the basic things to check.      
        if(!doDamage)
        {
            //NoOp if we are not going to deal damage, let's just skip all the following things.
            return;
        }

        // Queued requests skip every modifier here, and ProcessDamage applies them when the stack
        // is drained.
        if(GameDetails.UseEnemyDamageStack)
        {
            // NOTE: Because of (old) race condition concerns, we are using the damage stack always to process the request
            // However, this is all happening synchronously, so there shouldn't be actually any race conditions and if we can confirm this,
            // we could potentially remove extra complexity and just handle the damage logic in this function

            // Add to stack
            damageStack.Push(new EnemyDamageRequest(damage, attackType, attackSeed, showHitAnim, wasFromWeapon));
        }
        else
        {

            // On this path, half damage applies to the base value before any bonus. ProcessDamage
            // halves the batch total instead.
            if(Game.GetRule(ModeRules.PlayerDealsHalfDamage))
            {
                damage /= 2;
            }

            OnTakeDamage();

            // Damage is only subtracted when this is true: a generic type, one of the handled
            // types, or a weapon hit with a new seed. The boss update and death check below run
            // either way.
            bool incrementCounter = attackType == -1;

            // The weakness bonus goes into damage here, so later resistances and multipliers scale
            // it too. Example: 10 with VsWeakness 0.5 becomes 15 before them.
            if(attackType == definition.weakness)
            {
                // add elemental damage
                damage += damage * PlayerM.GetAttribValue(E.Attribs.VsWeakness);
            }

            // The integer roll is 0 to 99, and a roll at or below the dodge value misses. Example:
            // dodge 10 misses on 11 of the 100 values. OnTakeDamage has already run by then.
            float chance = 0f;
            if(attackType == 0 || attackType == 1)
            {
                if(definition.GetAbilityDodge() > 0f)
                {
                    chance = UnityEngine.Random.Range(0, 100);
                    if(chance <= definition.GetAbilityDodge())
                    { //missed
                        Game.SoundM.Play2DSound(E.SoundList.EnemyDodge, 1f, 1f);
                        Game.UI.CreateScrollLabel(transform.position, "Miss!", Color.white);
                        return;
                    }
                }

                // Resistance is a fraction removed, and it cannot make damage negative. Example:
                // 0.3 leaves ×0.7, and 1.5 leaves 0.
                if(definition.abilities[0] > 0f)
                {
                    damage *= Mathf.Max(0f, 1f - definition.abilities[0]);
                }

                incrementCounter = true;
            }

            if(attackType == (int)E.DamageType.Magic)
            {
                if(definition.abilities[1] > 0f)
                {
                    damage *= Mathf.Max(0f, 1f - definition.abilities[1]);
                }

                incrementCounter = true;
            }

            if(attackType == (int)E.DamageType.Field)
            {
                incrementCounter = true;
                // Currently no overrides for environmental damage.
            }

            // Weapon bonuses apply once per attack seed. Each "+= damage × attrib" works as a
            // multiplier. Example: 10 in the forest with AreaBonus0 0.1 gives 11, then a sword
            // with SwordBonusDamage 0.2 gives 13.2.
            if(wasFromWeapon && lastAttackSeed != attackSeed)
            {
                lastAttackSeed = attackSeed;

                if(Game.LevelM.curLevelDef.enviroPrefabIndex == 0)
                { // Forest
                    damage += damage * PlayerM.GetAttribValue(E.Attribs.AreaBonus0);
                }

                if(Game.LevelM.curLevelDef.enviroPrefabIndex == 1)
                { // Desert
                    damage += damage * PlayerM.GetAttribValue(E.Attribs.AreaBonus1);
                }

                if(definition.IsStationary())
                {
                    damage += damage * PlayerM.GetAttribValue(E.Attribs.VsStationary);
                }

                if(definition.IsBoss())
                {
                    damage += damage * PlayerM.GetAttribValue(E.Attribs.VsBoss);
                }

                if(Game.GearM.GetGearSubType(0) == E.GearSubType.Sword)
                {
                    damage *= 1f + PlayerM.GetAttribValue(E.Attribs.SwordBonusDamage);
                }

                if(Game.GearM.GetGearSubType(0) == E.GearSubType.Staff
                   || Game.GearM.GetGearSubType(0) == E.GearSubType.Wand)
                {
                    damage *= 1f + PlayerM.GetAttribValue(E.Attribs.StaffBonusDamage);
                }

                if(PlayerM.GetStaminaPercent() <= 0.2)
                { // NOTE: Low Health
                    damage *= 1f + PlayerM.GetAttribValue(E.Attribs.LowHPBonusDmg);
                }

                // On this path, knockback happens only for weapon hits, using the attribute force
                // when it is positive and 0.25 otherwise.
                float knockbackForce = PlayerM.GetAttribValue(E.Attribs.KnockbackForceHack);
                if(knockbackForce > 0)
                {
                    Knockback(knockbackForce);
                }
                else
                {
                    Knockback(dotThreshold, 0f);
                }

                // Auto Frost
                if(Utils.RollChance(PlayerM.GetAttribValue(E.Attribs.AutoAttackFrost)))
                {
                    // Adds status effect 0, the same effect index CheckDamageEffects adds for ice.
                    Game.StatusEffectM.AddCreatureEffect(this, 0);
                    Game.UI.hud.ShowEffectText("Auto Frost!", GameDetails.GetColor(E.Colors.DarkPurple));
                }

                // Applies only at exactly full stamina, and the attribute is a percentage.
                // Example: 25 gives ×1.25.
                if (PlayerM.GetStaminaPercent() == 1 && PlayerM.GetAttribValue(E.Attribs.BonusDamageFullHealth) > 0)
                {
                    float damageMultiplier = 1 + (PlayerM.GetAttribValue(E.Attribs.BonusDamageFullHealth) / 100);
                    damage *= damageMultiplier;
                }

                // Critical Strikes
                chance = UnityEngine.Random.Range(0, 100);
                // The roll is lowered by the block bonus, half the Luck and, for daggers and
                // knives, the dagger bonus. A result below CritChance crits. Example: roll 40 with
                // Luck 20 gives 30, which crits against a CritChance of 35.
                chance -= PlayerM.blockCriticalBonus;
                chance -= PlayerM.GetAttribValue(E.Attribs.Luck) / 2;
                if(Game.GearM.GetGearSubType(0) == E.GearSubType.Dagger
                   || Game.GearM.GetGearSubType(0) == E.GearSubType.Knife)
                {
                    chance -= PlayerM.GetAttribValue(E.Attribs.CritChanceDagger);
                }
                if(chance < PlayerM.GetAttribValue(E.Attribs.CritChance))
                { // Critical Hit!
                    float critMultiplier = PlayerM.GetAttribValue(E.Attribs.CritDamage);
                    if(Game.GearM.GetGearSubType(0) == E.GearSubType.Axe
                       || Game.GearM.GetGearSubType(0) == E.GearSubType.Hammer)
                    {
                        critMultiplier += PlayerM.GetAttribValue(E.Attribs.CritBonusAxe);
                    }

                    // CritDamage is used as the whole multiplier, not added to 1. The block bonus
                    // is used up by the crit.
                    damage *= critMultiplier;
                    PlayerM.blockCriticalBonus = 0f;

                    if(PlayerM.GetAttribValue(E.Attribs.CritManaBonus) > 0)
                    {
                        PlayerM.ModifyMagic(PlayerM.GetAttribValue(E.Attribs.CritManaBonus));
                    }

                    if (PlayerM.GetAttribValue(E.Attribs.CritMegaBomb) > 0)
                    {
                        Game.UseItemM.UseItem((int)E.UseItemTypes.MegaBomb, true, false);
                    }

                    Game.UI.hud.ScreenFlash(0.1f);
                    Game.UI.hud.ShowEffectText("critical!", GameDetails.GetColor(E.Colors.DamageRed));

                    Game.UI.hud.ScreenSplat(-1, 1f);

                    Game.SoundM.Play2DSound(E.SoundList.PlayerAttackCritical, 0.4f, 1f);
                }

                // Instant Kill
                chance = UnityEngine.Random.Range(0, 100);
                // Sets damage to the remaining hp, so the subtraction below brings hp to 0 and the
                // enemy dies. Bosses are excluded.
                if(!definition.IsBoss() && chance < PlayerM.GetAttribValue(E.Attribs.InstantKillChance))
                {
                    Game.UI.hud.ShowEffectText("instant ko!", GameDetails.GetColor(E.Colors.DamageRed));
                    damage = hp;
                }

                // Adds the on-hit status effects for the player's poison, fire and ice attributes.
                CheckDamageEffects();
                incrementCounter = true;
            }

            // Hits under 1 still take hp and flash, but show no number.
            if(damage > 0f && incrementCounter)
            {
                hp -= damage;
                flashAmount = 0.5f;

                if(damage >= 1f)
                {
                    // damage * 10f / 10f is the damage itself, so this rounds to the nearest
                    // integer, with halves going to the even one: 12.6 shows 13 and 12.5 shows 12.
                    int intDisplayDamage = Mathf.RoundToInt(damage * 10f / 10f);
                    Game.UI.CreateDamageLabel(intDisplayDamage, transform.position, GameDetails.GetDamageColor(damage));
                }

                // The bar appears or updates only while the enemy is still alive and not a boss.
                // Bosses use the HUD boss display instead.
                if(hp > 0f && !definition.IsBoss())
                {
                    if(!hpBarUI)
                    {
                        hpBarUI = UIManager.GetEnemyHPBar();
                    }

                    hpBarUI.Activate(definition.rarity);
                    hpBarUI.SetValue(Mathf.Max(hp, 1f), maxHP);
                }
            }

            // The boss controller gets the final damage value, and the HUD gets the new life
            // fraction.
            if(bossCon)
            {
                //boss
                bossCon.TookDamage(damage, showHitAnim);

                Game.UI.hud.UpdateBossHP(GetLifePercent());
            }

            // Death gets this hit's attack type. Otherwise the enemy plays the damage sound.
            if(hp <= 0f)
            {
                DeathEffect(attackType, false);
                return;
            }
            else
            {
                Game.SoundM.Play2DSound(E.SoundList.EnemyDamage, 1f, 1f);
            }
        }
    }

    // This is currently handling what was in TakeDamage when we were using the enemy damage stack
    public void ProcessDamage()
    {
        // Folds every queued request into one total, then applies it once. There is one
        // OnTakeDamage, one knockback, one number label, one boss update and one death check per
        // batch. Example: generic requests of 10 and 6 take 16 hp and show a single "16".
        float totalDamageFromStack = 0f;

        bool doShowHitAnim = false;
        bool anyLanded = false;

        // The stack is drained newest-first. A dodge on any request skips only that request,
        // and the rest of the batch is still applied in this pass; a batch that is all dodged
        // does nothing.
        while(damageStack.Count != 0)
        {
            var request = damageStack.Pop();

            float damage = request.damage;
            int attackType = request.attackType;
            int attackSeed = request.attackSeed;
            bool showHitAnim = request.showHitAnim;
            bool wasFromWeapon = request.wasFromWeapon;

            // The hit animation plays if any request in the batch asked for it.
            if(!doShowHitAnim && showHitAnim)
            {
                doShowHitAnim = true;
            }

            bool incrementCounter = attackType == -1;

            // Unlike TakeDamage, the weakness bonus goes into the total beside the damage and is
            // computed from the unmodified damage, so resistances and crits applied below do not
            // scale it.
            // Example: 10 damage with VsWeakness 0.5 adds 5 here regardless of a later crit.
            float weaknessDamage = 0f;
            if(attackType == definition.weakness)
            {
                // add elemental damage
                weaknessDamage = damage * PlayerM.GetAttribValue(E.Attribs.VsWeakness);
            }

            float chance = 0f;
            // The types are distinct values, so this else-if chain gives the same choice as the
            // separate ifs in TakeDamage.
            if(attackType == 0 || attackType == 1)
            {
                if(definition.GetAbilityDodge() > 0f)
                {
                    chance = UnityEngine.Random.Range(0, 100);
                    if(chance <= definition.GetAbilityDodge())
                    { //missed
                        Game.SoundM.Play2DSound(E.SoundList.EnemyDodge, 1f, 1f);
                        Game.UI.CreateScrollLabel(transform.position, "Miss!", Color.white);
                        continue;
                    }
                }

                if(definition.abilities[0] > 0f)
                {
                    damage *= Mathf.Max(0f, 1f - definition.abilities[0]);
                }

                incrementCounter = true;
            }
            else if(attackType == (int)E.DamageType.Magic)
            {
                if(definition.abilities[1] > 0f)
                {
                    damage *= Mathf.Max(0f, 1f - definition.abilities[1]);
                }

                incrementCounter = true;
            }
            else if(attackType == (int)E.DamageType.Field)
            {
                incrementCounter = true;
                // Currently no overrides for environmental damage.
            }

            // Same weapon block as TakeDamage, except that area, stationary/boss and weapon-type
            // bonuses are exclusive branches and the full-health bonus is applied to the batch
            // total. Knockback is done once for the batch, outside this block.
            if(wasFromWeapon && lastAttackSeed != attackSeed)
            {
                lastAttackSeed = attackSeed;
                if(Game.LevelM.curLevelDef.enviroPrefabIndex == 0)
                { // Forest
                    damage += damage * PlayerM.GetAttribValue(E.Attribs.AreaBonus0);
                }
                else if(Game.LevelM.curLevelDef.enviroPrefabIndex == 1)
                { // Desert
                    damage += damage * PlayerM.GetAttribValue(E.Attribs.AreaBonus1);
                }

                if(definition.IsStationary())
                {
                    damage += damage * PlayerM.GetAttribValue(E.Attribs.VsStationary);
                }
                else if(definition.IsBoss())
                {
                    damage += damage * PlayerM.GetAttribValue(E.Attribs.VsBoss);
                }

                // The equipped slot-0 subtype is read once per request and reused for the bonus
                // and crit checks.
                E.GearSubType weaponType = Game.GearM.GetGearSubType(0);
                if(weaponType == E.GearSubType.Sword)
                {
                    damage *= 1f + PlayerM.GetAttribValue(E.Attribs.SwordBonusDamage);
                }
                else if(weaponType == E.GearSubType.Staff || weaponType == E.GearSubType.Wand)
                {
                    damage *= 1f + PlayerM.GetAttribValue(E.Attribs.StaffBonusDamage);
                }

                if(PlayerM.GetStaminaPercent() <= 0.2)
                { // NOTE: Low Health
                    damage *= 1f + PlayerM.GetAttribValue(E.Attribs.LowHPBonusDmg);
                }

                // Auto Frost
                if(Utils.RollChance(PlayerM.GetAttribValue(E.Attribs.AutoAttackFrost)))
                {
                    Game.StatusEffectM.AddCreatureEffect(this, 0);
                    Game.UI.hud.ShowEffectText("Auto Frost!", GameDetails.GetColor(E.Colors.DarkPurple));
                }

                // Critical Strikes
                chance = UnityEngine.Random.Range(0, 100);
                chance -= PlayerM.blockCriticalBonus;
                chance -= PlayerM.GetAttribValue(E.Attribs.Luck) / 2;
                if(weaponType == E.GearSubType.Dagger
                   || weaponType == E.GearSubType.Knife)
                {
                    chance -= PlayerM.GetAttribValue(E.Attribs.CritChanceDagger);
                }

                if(chance < PlayerM.GetAttribValue(E.Attribs.CritChance))
                { // Critical Hit!
                    float critMultiplier = PlayerM.GetAttribValue(E.Attribs.CritDamage);
                    if(weaponType == E.GearSubType.Axe
                       || weaponType == E.GearSubType.Hammer)
                    {
                        critMultiplier += PlayerM.GetAttribValue(E.Attribs.CritBonusAxe);
                    }

                    damage *= critMultiplier;
                    PlayerM.blockCriticalBonus = 0f;

                    if(PlayerM.GetAttribValue(E.Attribs.CritManaBonus) > 0)
                    {
                        PlayerM.ModifyMagic(PlayerM.GetAttribValue(E.Attribs.CritManaBonus));
                    }

                    if (PlayerM.GetAttribValue(E.Attribs.CritMegaBomb) > 0)
                    {
                        Game.UseItemM.UseItem((int)E.UseItemTypes.MegaBomb, true, false);
                    }

                    Game.UI.hud.ScreenFlash(0.1f);
                    Game.UI.hud.ShowEffectText("critical!", GameDetails.GetColor(E.Colors.DamageRed));

                    Game.UI.hud.ScreenSplat(-1, 1f);

                    Game.SoundM.Play2DSound(E.SoundList.PlayerAttackCritical, 0.4f, 1f);
                }

                // Instant Kill
                chance = UnityEngine.Random.Range(0, 100);
                if(!definition.IsBoss() && chance < PlayerM.GetAttribValue(E.Attribs.InstantKillChance))
                {
                    Game.UI.hud.ShowEffectText("instant ko!", GameDetails.GetColor(E.Colors.DamageRed));
                    // Other requests and weakness damage still add to the total, so hp can end
                    // below zero.
                    damage = hp;
                }

                CheckDamageEffects();
                incrementCounter = true;
            }

            // Every request that was not dodged counts as landed, even with zero damage.
            totalDamageFromStack += damage + weaknessDamage;
            anyLanded = true;
        }

        // If every request was dodged, there is no knockback, flash, sound or damage callback.
        if(!anyLanded)
            return;

        OnTakeDamage();

        // Applies to the whole total, weakness and non-weapon damage included. Example: total 20
        // with a bonus of 50 becomes 30.
        if(PlayerM.GetStaminaPercent() == 1 && PlayerM.GetAttribValue(E.Attribs.BonusDamageFullHealth) > 0)
        {
            float damageMultiplier = 1 + (PlayerM.GetAttribValue(E.Attribs.BonusDamageFullHealth) / 100);
            totalDamageFromStack *= damageMultiplier;
        }

        // Halving comes last. Example: 30 becomes 15.
        if(Game.GetRule(ModeRules.PlayerDealsHalfDamage))
        {
            totalDamageFromStack /= 2;
        }

        // We do not appear to modify totalDamageFromStack after this
        float knockbackForce = PlayerM.GetAttribValue(E.Attribs.KnockbackForceHack);
        // Knockback happens once per landed batch, whatever its types, so poison ticks also push
        // the enemy back.
        if(knockbackForce > 0)
        {
            Knockback(knockbackForce);
        }
        else
        {
            Knockback(dotThreshold, 0f);
        }


        // Same label rounding as in TakeDamage, applied to the batch total.
        if(totalDamageFromStack > 0f)
        {
            hp -= totalDamageFromStack;
            flashAmount = 0.5f;

            if (totalDamageFromStack >= 1f)
            {
                int intDisplayDamage = Mathf.RoundToInt(totalDamageFromStack * 10f / 10f);
                Game.UI.CreateDamageLabel(intDisplayDamage, transform.position, GameDetails.GetDamageColor(totalDamageFromStack));
            }

            if(hp >= 0f && !definition.IsBoss())
            {
                if(!hpBarUI)
                {
                    hpBarUI = UIManager.GetEnemyHPBar();
                }

                hpBarUI.Activate(definition.rarity);
                hpBarUI.SetValue(Mathf.Max(hp, 1f), maxHP);
            }
        }

        // The boss gets the whole batch total and the combined hit-animation flag.
        if(bossCon)
        {
            //boss
            bossCon.TookDamage(totalDamageFromStack, doShowHitAnim);

            Game.UI.hud.UpdateBossHP(GetLifePercent());
        }

        // Death always gets attackType −1 here, whatever types were in the batch.
        if(hp <= 0f)
        {
            DeathEffect(-1, false);
            return;
        }
        else
        {
            Game.SoundM.Play2DSound(E.SoundList.EnemyDamage, 1f, 1f);
        }
    }

    /// <summary>
    /// Each positive player attribute adds a status effect: poison adds effect 3, fire adds 1 and
    /// ice adds 0. Each one also has a 30% chance to spawn its hit effect at this position.
    /// </summary>
    private void CheckDamageEffects()
    {
        if (PlayerM.GetAttribValue(E.Attribs.Poison) > 0)
        {
            Game.StatusEffectM.AddCreatureEffect(this, 3);

            if (Utils.RollChance(30f))
            {
                CreateFX.CreateTheFX("HitEffect_Poison", transform.position);
            }
        }

        if (PlayerM.GetAttribValue(E.Attribs.AttackEffectFire) > 0)
        {
            Game.StatusEffectM.AddCreatureEffect(this, 1);

            if (Utils.RollChance(30f))
            {
                CreateFX.CreateTheFX("HitEffect_Fire", transform.position);
            }
        }

        if (PlayerM.GetAttribValue(E.Attribs.AttackEffectIce) > 0)
        {
            Game.StatusEffectM.AddCreatureEffect(this, 0);

            if (Utils.RollChance(30f))
            {
                CreateFX.CreateTheFX("HitEffect_Ice", transform.position);
            }
        }
    }

    /// <summary>
    /// Example with AttribAttackRate 2: the first attack fires at 0.5 s with the symbol at 0.3 s.
    /// Later attacks fire every 2 s with the symbol at 1.8 s. AttackPlayer resets the timer.
    /// </summary>
    public void AttackCheck()
    {
        attackTimer += Game.Clock.deltaTime;

        float attackRateDivisor = attackCount == 0 ? 4 : 1;
        float attackRate = definition.AttribAttackRate / attackRateDivisor;

        if(attackTimer >= (attackRate - attackSymbolBuffer) && attackSymbolUI != null)
        {
            attackSymbolUI.Activate();
        }

        if(attackTimer >= attackRate)
        {
            AttackPlayer(true);
        }
    }

    /// <summary>
    /// Sets Attacking, so Update_Enemy waits for the attack animation. It damages the player with
    /// the alternate record if given, otherwise the melee record, and marks this enemy as its
    /// source. It returns whether the player died.
    /// </summary>
    public bool AttackPlayer(bool animate=true, DamageDef altDamageData=null)
    {
        SetState(EnemyState.Attacking, true);

        bool died = false;
        DamageDef dmgDef = (altDamageData == null) ? definition.damData : altDamageData;
        dmgDef.source = this;
        died = PlayerM.TakeDamage(dmgDef);
        if(!died)
        { //may not have played hit anim
            OnHitPlayer();
        }

        attackCount++;
        attackTimer = 0f;

        // Reflected damage goes through TakeDamage as generic damage, so it ignores dodge and
        // resistances. With the stack on, it is only queued.
        if (PlayerM.GetAttribValue(E.Attribs.ReturnDamage) > 0)
        {
            TakeDamage(PlayerM.GetAttribValue(E.Attribs.ReturnDamage));
        }

        return died;
    }

    /// <summary>
    /// Without fromStop, it fires the waypoint's ranged attack if moveData.rangeAttack is true at
    /// moveIndex. Indices past that array return false. didRangeAttack stores the flag, so a false
    /// entry is checked again on later frames at the same waypoint. With fromStop, it fires each
    /// time the shared attackTimer passes AttribAttackRate.
    /// </summary>
    public bool RangeAttackCheck(bool fromStop=false)
    {
        if(!fromStop)
        {
            if(moveIndex > moveData.rangeAttack.Length - 1)
            {
                return false;
            }

            bool enableAttack = moveData.rangeAttack[moveIndex];
            if(enableAttack)
            {
                RangeAttack(null, string.Empty);
            }

            didRangeAttack = enableAttack;
            return enableAttack;
        }
        else
        {
            attackTimer += Game.Clock.deltaTime;
            if(attackTimer > definition.AttribAttackRate)
            {
                attackTimer = 0f;
                RangeAttack(null);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The prefab chosen is, from highest priority: projDef.prefab, then altProjPrefab, then
    /// altPrefab, then definition.projPrefab. The prefab is registered before it is fetched. The
    /// projectile gets the alternate or projectile damage record with this enemy as source and is
    /// turned toward the player on Y. It returns null when no prefab name remains.
    /// </summary>
    public EnemyProjectile RangeAttack(DamageDef altDamData=null, string altPrefab="")
    {
        string prefab = (altPrefab == string.Empty) ? definition.projPrefab.ToString() : altPrefab;
        prefab = (altDamData != null && altDamData.altProjPrefab != string.Empty) ? altDamData.altProjPrefab : prefab;
        if(altDamData != null && altDamData.projDef != null)
        {
            prefab = altDamData.projDef.prefab;
            // The launch effect is placed at this position plus projDef.launchFXOffset.
            if(altDamData.projDef.launchFXPrefab != string.Empty)
            {
                Game.AddEffectPrefabToDic(altDamData.projDef.launchFXPrefab);
                GameObject launchFX = Game.GetEffect(altDamData.projDef.launchFXPrefab, transform.position, Quaternion.identity);
                launchFX.transform.position = transform.position + altDamData.projDef.launchFXOffset;
            }
        }
        if(!string.IsNullOrEmpty(prefab))
        {
            Game.AddGenericPrefabToDic<EnemyProjectile>("Prefabs/Enemy/", prefab);
            EnemyProjectile proj = Game.GetGeneric<EnemyProjectile>(prefab, transform.position, Quaternion.identity);

            if(altDamData != null && altDamData.projDef != null)
            {
                proj.transform.position = transform.position + altDamData.projDef.offset;
            }

            DamageDef dmgDef = (altDamData == null) ? definition.projDamData : altDamData;
            dmgDef.source = this;
            proj.SetDamage(dmgDef, this);

            if(animator != null)
            {
                // Bosses do not play the Attack animation here.
                if(!definition.IsBoss())
                {
                    Play("Attack");
                }
            }

            Utils.LookAtOnY(proj.transform, PlayerM.goPlayer.transform);

            return proj;
        }

        return null;
    }

    /// <summary>
    /// A flat value is added or subtracted directly. A percent value is scaled by curSpeed at the
    /// time of the call. Example: curSpeed 4 with 0.25 as a percent adds 1. Removal uses the same
    /// formula with the current curSpeed.
    /// </summary>
    public void SetAttribute(E.StatusEffects effect, float value, bool isPercent, bool remove=false)
    {
        if(remove)
        {
            statusAttribs[(int)effect] = isPercent ? statusAttribs[(int)effect] - curSpeed * value : statusAttribs[(int)effect] - value;
        }
        else
        {
            statusAttribs[(int)effect] = isPercent ? statusAttribs[(int)effect] + curSpeed * value : statusAttribs[(int)effect] + value;
        }
    }

    /// <summary>
    /// Stationary enemies and bosses do not move. Others move along their local up axis by force,
    /// never below the player's y and never above 1000. Contact is then checked again so the
    /// at-player state and counter stay current.
    /// </summary>
    public void Knockback(float force, float rotateOverride=-1)
    {
        bool noPower = definition.IsStationary() || definition.IsBoss();
        if(!noPower)
        {
            float side = (transform.position.x < PlayerM.goPlayer.transform.position.x) ? -1 : 1;
            transform.Translate(Vector3.up * force);

            float y = Mathf.Clamp(transform.position.y, PlayerM.goPlayer.transform.position.y, 1000f);
            transform.position = new Vector3(transform.position.x, y, transform.position.z);

            CheckAtPlayer();
        }
    }
    #endregion

    /// <summary>
    /// Example: hp 30 of maxHP 120 gives 0.25. After a killing hit it can be zero or negative.
    /// </summary>
    public float GetLifePercent()
    {
        return hp / maxHP;
    }

    /// <summary>
    /// Adds seconds to the stun countdown. It does not change the state itself.
    /// </summary>
    public void Stun(int amount)
    {
        stunTimer += amount;
    }

    /// <summary>
    /// Plays Idle only when an animator exists.
    /// </summary>
    private void PlayIdleAnim ()
    {
        if(animator)
        {
            Play("Idle");
        }
    }
}
