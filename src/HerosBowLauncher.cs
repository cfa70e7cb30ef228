using UnityEngine;

/// <summary>
/// Pooled arrow of the hero's bow. It leaves from the player along the heading it was handed out
/// with, hits the first enemy it touches and goes back to the pool then or after lifeTime.
/// </summary>
public class HerosBowLauncher : MonoBehaviour
{
    public float speed = 12f;
    public float damage = 25f;
    public float lifeTime = 2f;

    private float timer;

    void OnEnable()
    {
        timer = 0f;
        // Handed out at the origin, so it is moved onto the player.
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

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = Game.GetMappedEnemy(other.gameObject);
            if (enemy)
            {
                enemy.TakeDamage(damage, 0, -1, true, false);
                Game.GenericDead(this, name);
            }
        }
    }
}
