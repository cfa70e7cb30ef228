using UnityEngine;

/// <summary>
/// Pooled sling shot stone. It leaves from the player aimed at a random enemy (straight up when
/// there is none) and hits the first enemy it touches; the epic one bursts into an Explosion
/// instead. It goes back to the pool on a hit or after lifeTime.
/// </summary>
public class SlingShotLauncher : MonoBehaviour
{
    public bool isEpic;
    public float speed = 10f;
    public float damage = 30f;
    public float explosionSize = 2f;
    public float lifeTime = 3f;

    private float timer;

    void OnEnable()
    {
        timer = 0f;
        // Handed out at the origin, so it is moved onto the player and aimed.
        transform.position = Game.PlayerPos;
        transform.rotation = Quaternion.identity;

        Enemy target = Game.GetRandomEnemy(true);
        if (target != null)
        {
            Utils.LookAtOnY(transform, target.transform);
        }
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
                if (isEpic)
                {
                    Explosion asset = Game.GetGeneric<Explosion>("Explosion", transform.position, Quaternion.identity);
                    asset.SetValues(damage, explosionSize);
                    Game.TimedGenericPoolDestroy(asset, 1f);
                }
                else
                {
                    enemy.TakeDamage(damage, 0, -1, true, false);
                }
                Game.GenericDead(this, name);
            }
        }
    }
}
