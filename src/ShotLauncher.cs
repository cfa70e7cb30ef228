using UnityEngine;

/// <summary>
/// Pooled shot of the hero's weapons (HerosBowLauncher, FlameStaffLauncher, SlingShotLauncher). Once
/// handed out and placed, it flies along its up axis, hits the first enemy it touches and goes back to
/// the pool then or after lifeTime.
/// </summary>
public abstract class ShotLauncher : MonoBehaviour
{
    public float speed = 12f;
    public float damage = 25f;
    public float lifeTime = 2f;

    private float timer;

    void OnEnable()
    {
        timer = 0f;
        Place();
    }

    // Handed out at the origin, so it is moved onto the player.
    protected virtual void Place()
    {
        transform.position = Game.PlayerPos;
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

    protected void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = Game.GetMappedEnemy(other.gameObject);
            if (enemy)
            {
                Hit(enemy);
                Game.GenericDead(this, name);
            }
        }
    }

    protected virtual void Hit(Enemy enemy)
    {
        enemy.TakeDamage(damage, 0, -1, true, false);
    }
}
