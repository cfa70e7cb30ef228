using UnityEngine;

/// <summary>
/// Pooled sling shot stone: flies and hits as a ShotLauncher does, aimed at a random enemy
/// (straight up when there is none); the epic one bursts into an Explosion instead.
/// </summary>
public class SlingShotLauncher : ShotLauncher
{
    public bool isEpic;
    public float explosionSize = 2f;

    public SlingShotLauncher()
    {
        speed = 10f;
        damage = 30f;
        lifeTime = 3f;
    }

    protected override void Place()
    {
        base.Place();
        transform.rotation = Quaternion.identity;

        Enemy target = Game.GetRandomEnemy(true);
        if (target != null)
        {
            Utils.LookAtOnY(transform, target.transform);
        }
    }

    protected override void Hit(Enemy enemy)
    {
        if (isEpic)
        {
            Explosion asset = Game.GetGeneric<Explosion>("Explosion", transform.position, Quaternion.identity);
            asset.SetValues(damage, explosionSize);
            Game.TimedGenericPoolDestroy(asset, 1f);
        }
        else
        {
            base.Hit(enemy);
        }
    }
}
