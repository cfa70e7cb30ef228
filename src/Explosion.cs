using UnityEngine;

/// <summary>
/// Pooled blast: every enemy that enters it takes the damage once. Whoever spawns it returns it to
/// the pool, usually after a second.
/// </summary>
public class Explosion : MonoBehaviour
{
    private float damage;

    public void SetValues(float _damage, float _size)
    {
        damage = _damage;
        transform.localScale = new Vector3(_size, _size, 1f);
        Game.SoundM.Play2DSound(E.SoundList.Explosion, 1, 1);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = Game.GetMappedEnemy(other.gameObject);
            if (enemy)
            {
                enemy.TakeDamage(damage);
            }
        }
    }
}
