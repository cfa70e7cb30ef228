using UnityEngine;

/// <summary>
/// Pooled thrown bomb (Bomb, HolyBomb, MegaBomb). Once enabled it is thrown in an arc from the
/// player to a random enemy, or to a random spot when there is none, and bursts into an Explosion
/// on landing. Damage is the use item's value (props[3]) plus the bomb or holy damage bonus.
/// </summary>
public class ObjectLauncher : MonoBehaviour
{
    public int useItemId = (int)E.UseItemTypes.Bomb;
    public bool isHoly;
    public float explosionSize = 2f;
    public float flightTime = 0.6f;
    public float arcHeight = 2f;

    private Vector3 startPos;
    private Vector3 targetPos;
    private float timer;

    void OnEnable()
    {
        timer = 0f;
        startPos = Game.PlayerPos;

        Enemy target = Game.GetRandomEnemy(true);
        if (target != null)
        {
            targetPos = target.transform.position;
        }
        else
        {
            targetPos = new Vector3(Random.Range(Game.boundsSpells.min.x, Game.boundsSpells.max.x), Random.Range(Game.boundsSpells.min.y, Game.boundsSpells.max.y), 0);
        }

        transform.position = startPos;
    }

    void Update()
    {
        if (!Game.Clock.isPaused)
        {
            timer += Game.Clock.deltaTime;
            float t = Mathf.Min(timer / flightTime, 1f);

            // Straight line to the target plus a parabola that peaks at arcHeight halfway.
            Vector3 pos = Vector3.Lerp(startPos, targetPos, t);
            pos.y += 4f * t * (1f - t) * arcHeight;
            transform.position = pos;

            if (t >= 1f)
            {
                Explode();
            }
        }
    }

    private void Explode()
    {
        float damage = Game.UseItemM.GetItemById(useItemId).props[(int)E.ItemProps.value];
        damage += damage * Game.PlayerM.GetAttribValue(isHoly ? E.Attribs.HolyDamage : E.Attribs.BombDamage);

        Explosion asset = Game.GetGeneric<Explosion>("Explosion", transform.position, Quaternion.identity);
        asset.SetValues(damage, explosionSize);
        Game.TimedGenericPoolDestroy(asset, 1f);
        Game.GenericDead(this, name);
    }
}
