using UnityEngine;
using System;

/// <summary>
/// Pooled fireball of the flame staff. It flies along its up axis, burns the first enemy it
/// touches and goes back to the pool then or after lifeTime. The hero version deals heroDamage.
/// </summary>
public class FlameStaffLauncher : MonoBehaviour
{
    [NonSerialized] public bool heroVersion;
    public float speed = 8f;
    public float damage = 20f;
    public float heroDamage = 40f;
    public float lifeTime = 2f;

    private float timer;

    void OnEnable()
    {
        timer = 0f;
    }

    void Update()
    {
        if (!Game.Clock.isPaused)
        {
            transform.Translate(Vector3.up * speed * Game.Clock.deltaTime);

            timer += Game.Clock.deltaTime;
            if (timer > lifeTime)
            {
                Game.GenericDead(this, name);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = Game.GetMappedEnemy(other.gameObject);
            if (enemy)
            {
                // heroVersion is set by the caller after the pool hands the ball out, so it is read
                // here rather than on enable.
                enemy.TakeDamage(heroVersion ? heroDamage : damage, 2, -1, true, false);
                Game.GenericDead(this, name);
            }
        }
    }
}
