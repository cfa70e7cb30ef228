/*
 * A summoned hydra that fires projectiles at enemies at a randomised rate and also damages enemies
 * that touch it. OnSpawn sets the attack interval from values[2] and the lifetime from values[3],
 * scaled by SummonDuration. Update runs both timers only while the clock is unpaused and starts
 * the attack animation when one is due. After the lifetime it sets the despawn trigger. DoEffect
 * launches the projectile itself.
 */
using UnityEngine;
using System;

public class BattleEffectHydra : BattleEffect {
    private float attackTimer;
    private float deathTimer;
    private float duration;
    private bool canAttack;
    Animator animCont;
    private float attackRateVariance = 0.2f;
    private float attackRate = 3;

    void Awake() {
        animCont = transform.FindChild("sprite").GetComponent<Animator>();
    }

    public override void OnSpawn() {
        Game.GetEffect("fxAppear", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);

        // The interval varies by up to 20% either way: values[2] = 3 gives between 2.4 and 3.6
        // seconds, rerolled after every attack.
        attackRate = values[2] + values[2] * UnityEngine.Random.Range(-attackRateVariance, attackRateVariance);
        duration = values[3];
        duration *= 1 + Game.PlayerM.GetAttribValue(E.Attribs.SummonDuration);

        deathTimer = 0;
        attackTimer = 0;
    }

    public override void Update() {
        base.Update();
        canAttack = attackTimer >= attackRate;
        // While paused the timer stops and no attack fires; DoAttack runs only once the timer has
        // reached the attack rate with the clock running.
        if (!canAttack && !Game.Clock.isPaused) {
            attackTimer += Game.Clock.deltaTime;
        } else if (!Game.Clock.isPaused) {
            DoAttack();
        }

        if (!Game.Clock.isPaused) {
            deathTimer += Game.Clock.deltaTime;
        }

        if (deathTimer > duration) {
            // Update never calls DestroyEffect itself; once the lifetime has passed it sets
            // trigDespawn again on every frame.
            animCont.SetTrigger("trigDespawn");
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (!Game.Clock.isPaused && other.CompareTag("Enemy")) {
            Enemy enemyScript = Game.GetMappedEnemy(other.gameObject);
            if (enemyScript) {
                // Contact damage of values[4], type 2, lands on each new trigger entry and does
                // not depend on the attack timer.
                enemyScript.TakeDamage(values[4], 2);
            }
        }
    }

    private void DoAttack() {
        canAttack = false;
        attackTimer = 0;
        attackRate = values[2] + values[2] * UnityEngine.Random.Range(-attackRateVariance, attackRateVariance);

        animCont.SetTrigger("trigAttack");
    }

    public override void DoEffect() {
        Quaternion angleTo = Quaternion.identity;
        // When no enemy is found, angleTo stays identity and the shot goes out at z = 0.
        Enemy enemy = Game.GetRandomEnemy(true);
        if (enemy != null) {
            Vector3 heading = (enemy.transform.position - transform.position).normalized;
            angleTo = Quaternion.FromToRotation(transform.up, heading);
        }

        // Damage is values[0] raised by SummonDamageBonus; the projectile starts 1.5 units above
        // the hydra with speed 5 and creature status effect entry 1.
        var damage = values[0];
        damage *= (1 + Game.PlayerM.GetAttribValue(E.Attribs.SummonDamageBonus));
        Vector3 newPos = new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z);
        Projectile proj = Game.GetProjectile("PetActionDragon", newPos, Quaternion.identity);
        proj.SetValues(5f, damage, 2, Game.StatusEffectM.statusEffectData.creatureEffectData[1], null);

        var zAngle = angleTo.eulerAngles.z;

        //Find an angle on the correct axis and frame that isn't 45 degrees (will hit the enemy in the same place if not corrected).
        if (zAngle > 45 && zAngle < 315) {
            if (zAngle > 135) {
                zAngle = 315;
            } else {
                zAngle = 45;
            }
        }

        proj.transform.rotation = Quaternion.Euler(0, 0, zAngle);
    }
}
