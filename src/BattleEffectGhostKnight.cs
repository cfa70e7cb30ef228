/*
 * A summoned ghost knight that hits enemies inside its trigger and removes itself once its
 * lifetime ends. Spawning and exiting re-space every object tagged "Ghost Knight" along x. Update
 * counts the attack cooldown, values[1], and the lifetime, values[3], which is scaled by the
 * SummonDuration attribute. OnTriggerStay2D starts an attack animation when the cooldown is ready.
 * DoEffect then spawns a short DamageAoE whose size depends on whether that attack rolled special.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleEffectGhostKnight : BattleEffect {
    private float attackTimer;
    private float deathTimer;
    private bool canAttack;
    private float size = 5;
    private bool isSpecial;
    private float duration;

    private Animator animCont;
    private Animator animContShadow;
    private DamageAoE damageAOEprefab;
    private GameObject fxDustCircle;
    private GameObject fxDustBurst;
    private Transform transform;

    void Awake() {
        transform = GetComponent<Transform>();

        animCont = transform.FindChild("sprite").GetComponent<Animator>();
        animContShadow = transform.FindChild("spriteShadow").GetComponent<Animator>();

        damageAOEprefab = GameResources.GetComponent<DamageAoE>("Prefabs/BattleEffects/DamageAoE");
    }

    //Keep the team arranged evenly across the screen
    private void SpaceKnights(bool isRemove = false) {
        GameObject[] allKnights = GameObject.FindGameObjectsWithTag("Ghost Knight");
        List<GameObject> safeLst = new List<GameObject>();

        //Eliminate the false negative of ghost knights that are in the process of being destroyed.
        for (int i = 0; i < allKnights.Length; i++) {
            if (isRemove && allKnights[i].GetInstanceID() == gameObject.GetInstanceID()) {
                continue;
            }
            safeLst.Add(allKnights[i]);
        }

        if (safeLst != null && safeLst.Count > 1) {
            int numTotal = safeLst.Count - 1;
            float spacing = 1.5f;
            float totalLength = numTotal * spacing;
            float stPos = ((totalLength / 2) * -1);

            for (int i = 0; i < safeLst.Count; i++) {
                safeLst[i].transform.position = new Vector3(stPos + (i * spacing), safeLst[i].transform.position.y, safeLst[i].transform.position.z);
            }
        }
    }

    public override void OnSpawn() {

        SpaceKnights();

        attackTimer = 0;
        deathTimer = 0;
        // Example: a base duration of 10 with SummonDuration 0.2 gives 12 seconds of unpaused time
        // before DestroyEffect.
        duration = values[3];
        duration *= 1 + Game.PlayerM.GetAttribValue(E.Attribs.SummonDuration);

        Game.GetEffect("fxAppear", transform.position, Quaternion.identity);
        Game.GetEffect("fxDustCircle", transform.position, Quaternion.identity);
    }

    public override void OnExit() {

        SpaceKnights(true);

        Game.GetEffect("fxDustBurst", transform.position, Quaternion.identity);
    }

    public override void Update() {
        base.Update();
        // The cooldown stops growing once it reaches values[1] and only DoAttack resets it; unlike
        // deathTimer, it advances without checking isPaused.
        canAttack = attackTimer >= values[1];
        if (!canAttack) {
            attackTimer += Game.Clock.deltaTime;
        }

        if (!Game.Clock.isPaused) {
            deathTimer += Game.Clock.deltaTime;
        }

        if (deathTimer > duration) {
            DestroyEffect();
        }
    }

    private void OnTriggerStay2D(Collider2D other) {
        // Only enemies with life above zero trigger an attack. DoAttack clears canAttack at once,
        // so several enemies in range still start only one attack per cooldown.
        if (!Game.Clock.isPaused && canAttack && other.CompareTag("Enemy")) {
            Enemy enemyScript = Game.GetMappedEnemy(other.gameObject);
            if (enemyScript != null && enemyScript.GetLifePercent() > 0)
            {
                DoAttack();
            }
        }
    }

    private void DoAttack() {
        canAttack = false;
        attackTimer = 0;
        // values[2] is the chance handed to RollChance; a special attack doubles the damage area
        // from 5 to 10 and uses trigSpecial, otherwise RollChance(50f) picks trigAttack or
        // trigAttackLeft.
        isSpecial = Utils.RollChance(values[2]);
        size = isSpecial ? 10 : 5;
        var randomAttackTrigger = Utils.RollChance(50f) ? "trigAttack" : "trigAttackLeft";
        var attackTrigger = isSpecial ? "trigSpecial" : randomAttackTrigger;

        animCont.SetTrigger(attackTrigger);
        animContShadow.SetTrigger(attackTrigger);
        Game.SoundM.Play2DSound(E.SoundList.PlayerAttackCritical);
    }

    public override void DoEffect()
    {
        // Damage is values[0] raised by SummonDamageBonus, so 20 with a bonus of 0.5 gives 30. It
        // hits as an area lasting 0.1 s, one unit above the knight, sized by the last DoAttack
        // roll.
        var damageAmount = values[0];
        damageAmount *= (1 + Game.PlayerM.GetAttribValue(E.Attribs.SummonDamageBonus));
        DamageAoE damAOE = UnityEngine.Object.Instantiate(damageAOEprefab);
        damAOE.SetValues(new DamageDef(null, damageAmount, 1), 0.1f, size, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z));

        if (isSpecial)
        {
            Game.UI.hud.ScreenFlash(0.15f);
            // Special hits also flash the screen and create a Smash effect with null values, which
            // BattleEffectSmash's OnEnable replaces with a two-element array.
            Game.BattleEffectM.CreateBattleEffect("Smash", null, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z));
        }
    }
}
