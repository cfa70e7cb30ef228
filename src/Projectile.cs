/*
 * Moves a pooled projectile forward each unpaused frame and deals damage on trigger contact.
 * SetValues must run after the object is taken from the pool: it resets the hit count, stores the
 * damage settings, aims once at an optional target and may start a timed return. OnTriggerEnter2D
 * damages enemies or the player by tag, applies any status effect and ends the projectile after
 * destroyAfterHit hits. OnTriggerStay2D adds repeated damage when persistantDamage is set.
 * DestroyEffect plays the hit effects and hands the object back through Game.ProjectileDead.
 */
using UnityEngine;
using System.Collections;
using System;

public class Projectile : MonoBehaviour
{
    /// <summary>
    /// Reset to zero in SetValues because pooled projectiles are reused. It counts every collider
    /// with the target tag, including ones that then take no damage.
    /// </summary>
    [NonSerialized] private int hitCount = 0;
    [NonSerialized] private float speed = 0;
    [NonSerialized] private StatusEffectDef statusEffect = null;
    [NonSerialized] private GameObject target = null;
    [NonSerialized] private bool persistantDamage = false;
    [NonSerialized] private CreateFX[] hitFX = null;
    [NonSerialized] private bool ignoreStationary = false;
    [NonSerialized] public E.SoundList sound = E.SoundList.None;
    [NonSerialized] public string projName;
    [NonSerialized] public Transform transform;
    [NonSerialized] public E.SpellMaterials material = E.SpellMaterials.None;
    [NonSerialized] public float rotateSpeed = 250;
    [NonSerialized] float damage = 1;
    [NonSerialized] int damageType = -1;
    /// <summary>
    /// -1 means no hit limit; 1 ends the projectile on its first counted hit.
    /// </summary>
    [NonSerialized] int destroyAfterHit = -1;
    [NonSerialized] string targetType = "Enemy";
    /// <summary>
    /// Seconds before the projectile returns itself; -1 disables the timer.
    /// </summary>
    [NonSerialized] private float destroyTime = 5;
    /// <summary>
    /// Heading toward the target, computed once in SetTargetDirection and not refreshed while the
    /// projectile flies.
    /// </summary>
    [NonSerialized] private Vector3 targetDir;

    private void Awake()
    {
        transform = GetComponent<Transform>();
    }

    private void SetTargetDirection()
    {
        if (target)
        {
            Vector3 dirTemp = target.transform.position - transform.position;
            // dirTemp is not normalized, so the test scales with distance. A target 2 units
            // straight ahead gives 2, while one 0.4 units ahead gives 0.4 and is ignored. When the
            // test fails, targetDir keeps its earlier value.
            if (Vector3.Dot(dirTemp, transform.up) > 0.5f)
            {
                targetDir = dirTemp;
                targetDir.Normalize();
                targetDir.z = 0;
            }
        }
    }

    void Update()
    {
        if (!Game.Clock.isPaused)
        {
            if (target != null && target.activeSelf)
            {
                //tweak rotation
                Quaternion targetRotation = Quaternion.FromToRotation(Vector3.up, targetDir);
                // RotateTowards caps the turn at rotateSpeed degrees per second, so 250 at a 0.02
                // s step turns at most 5 degrees toward the fixed heading.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotateSpeed * Game.Clock.deltaTime);
            }

            //move forward
            transform.Translate(Vector3.up * speed * Game.Clock.deltaTime);
        }
    }

    public void SetValues(float _speed, float _damage, int _damType, StatusEffectDef _statusEffect = null,
        GameObject _target = null, bool _persistDamage = false, int _destroyAfterHit = -1, string _targetType = "Enemy",
        float _destroyTime = 5, CreateFX[] _hitFX = null, bool _ignoreStationary = false)
    {
        hitCount = 0;
        speed = _speed;
        damage = _damage;
        damageType = _damType;
        statusEffect = _statusEffect;
        target = _target;
        persistantDamage = _persistDamage;
        destroyAfterHit = _destroyAfterHit;
        targetType = _targetType;
        destroyTime = _destroyTime;
        hitFX = _hitFX;
        ignoreStationary = _ignoreStationary;
        // Must follow the assignment of target, which it reads.
        SetTargetDirection();

        // Each call with a timer starts a new coroutine that calls DestroyEffect after destroyTime
        // seconds.
        if (destroyTime != -1)
        {
            StartCoroutine(TimedDestroyCR(destroyTime));
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        //damage the target here
        if (other.CompareTag(targetType))
        {
            hitCount++;
            if (targetType == "Enemy")
            {
                Enemy enemy = Game.GetMappedEnemy(other.gameObject);
                if (enemy)
                {
                    //don't damage if ignore stationary
                    if (ignoreStationary)
                    {
                        // Returning here skips the destroy check and the hit sound, although
                        // hitCount was already raised.
                        if (enemy.definition.IsStationary())
                            return;
                    }

                    //damage based on target projectile vs enemy
                    if (target != null && target.activeSelf)
                    {
                        // With a live target, only that target takes damage; any other tagged
                        // collider still counts toward destroyAfterHit.
                        if (target == other.gameObject)
                        {
                            DoHitFX();
                            enemy.TakeDamage(damage, damageType, -1, true);

                        }
                    }
                    else
                    {
                        DoHitFX();
                        enemy.TakeDamage(damage, damageType, -1, true);
                    }

                    //apply a status effect if needed on hit
                    if (statusEffect != null)
                    {
                        // The effect reaches any mapped enemy here, even one that took no damage
                        // above. An id of -1 passes the definition itself to AddCustomEffect; any
                        // other id is applied by id.
                        if (statusEffect.id != -1)
                        {
                            Game.StatusEffectM.AddCreatureEffect(enemy, statusEffect.id);
                        }
                        else
                        {
                            Game.StatusEffectM.AddCustomEffect(statusEffect, enemy);
                        }
                    }
                }

            }
            else if (targetType == "Player")
            {
                Game.PlayerM.TakeDamage(new DamageDef(null, damage, damageType, null, false, speed, null, string.Empty, null));
            }

            //check for hit destroy
            if (hitCount >= destroyAfterHit && destroyAfterHit != -1)
            {
                // With destroyAfterHit 2, the second counted hit ends the projectile; -1 never
                // does.
                DestroyEffect();
            }

            //play hit sound
            Game.SoundM.Play2DSound(sound, 1, 1);
        }

    }

    //for use in triggering damage while the player is standing in the area of effect
    void OnTriggerStay2D(Collider2D other)
    {
        // Runs every physics step while overlapping, so persistent damage is dealt per step rather
        // than once per contact.
        if (persistantDamage)
        {
            if (other.CompareTag(targetType))
            {
                if (targetType == "Enemy")
                {
                    Enemy enemy = Game.GetMappedEnemy(other.gameObject);
                    if (enemy)
                    {
                        if (ignoreStationary)
                        {
                            if (enemy.definition.IsStationary())
                            {
                                enemy.TakeDamage(damage, damageType, -1);
                            }
                        }
                    }

                }
                else if (targetType == "Player")
                {
                    PlayerManager player = other.GetComponent<PlayerManager>();
                    if (player)
                    {
                        if (Game.PlayerM.isAlive)
                        {
                            // Player damage here uses the Magic type, not damageType.
                            player.TakeDamage(new DamageDef(null, damage, (int)E.DamageType.Magic, null, false, speed, null, string.Empty, null));
                        }
                    }
                }
            }
        }
    }

    public void DestroyEffect()
    {
        // Hit effects also play when the timer expires, not only on hits.
        DoHitFX();
        Game.ProjectileDead(this, projName);
    }

    private IEnumerator TimedDestroyCR(float time)
    {
        yield return new WaitForSeconds(time);
        DestroyEffect();
    }

    public void DoHitFX()
    {
        // Null arrays and null entries are skipped.
        if (hitFX != null)
        {
            for (int i = 0; i < hitFX.Length; i++)
            {
                if (hitFX[i] != null)
                {
                    hitFX[i].Init(transform.position);
                }
            }
        }
    }
}
