using UnityEngine;
using System;

/// <summary>
/// Pooled enemy shot. The shooter turns it toward the player after SetDamage; it flies along its
/// up axis, hurts the player on contact and goes back to the pool on a hit or after destroyTime.
/// </summary>
public class EnemyProjectile : MonoBehaviour
{
    public float destroyTime = 5f;

    [NonSerialized] private DamageDef damageDef;
    [NonSerialized] private float speed;
    [NonSerialized] private float timer;

    void OnEnable()
    {
        timer = 0f;
    }

    public void SetDamage(DamageDef _damageDef, BattleObject _source)
    {
        damageDef = _damageDef;
        damageDef.source = _source;
        // A projectile definition's speed wins over the damage data's own.
        speed = damageDef.projDef != null ? damageDef.projDef.speed : damageDef.projSpeed;
        timer = 0f;
    }

    void Update()
    {
        if (!Game.Clock.isPaused)
        {
            transform.Translate(Vector3.up * speed * Game.Clock.deltaTime);

            timer += Game.Clock.deltaTime;
            if (timer > destroyTime)
            {
                DestroyEffect();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && damageDef != null)
        {
            Game.PlayerM.TakeDamage(damageDef);
            DestroyEffect();
        }
    }

    public void DestroyEffect()
    {
        Game.GenericDead(this, name);
    }
}
