using UnityEngine;

/// <summary>
/// Pooled falling star of the meteor item: it hits where it is placed, leaves a crater and damages
/// the enemies it touches, then goes back to the pool after a second.
/// </summary>
public class Starburst : MonoBehaviour
{
    private float damage = 1;

    public void SetValues(float _damage, float scale)
    {
        damage = _damage;
        transform.localScale = new Vector3(scale, scale, 1);

        Game.TimedGenericPoolDestroy(this, 1);

        GameObject crater = Game.GetEffect("fxCometCrater", transform.position, Quaternion.identity);
        crater.transform.localScale = new Vector3(scale, scale, 1);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = Game.GetMappedEnemy(other.gameObject);
            if (enemy)
            {
                enemy.TakeDamage(damage, 2, -1, true, false);
            }
        }
    }
}
