/*
 * A one-shot damage area. SetValues schedules its GameObject's destruction after _destroyTime,
 * sets a uniform scale and position (the origin by default) and stores the DamageDef. Enemies
 * entering the trigger take that damage and damage type; until SetValues runs, damageDef is null
 * and hits do nothing.
 */
using UnityEngine;

public class DamageAoE : MonoBehaviour {
    private DamageDef damageDef;

    public void SetValues(DamageDef _damageDef, float _destroyTime, float _size = 1, Vector3 _pos = default(Vector3)) {
        Destroy(gameObject, _destroyTime);
        transform.localScale = new Vector3(_size,_size,_size);
        transform.position = _pos;
        damageDef = _damageDef;
    }

	void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag("Enemy")) {
			Enemy enemyScript = Game.GetMappedEnemy(other.gameObject);
			if (enemyScript && damageDef != null) {
                enemyScript.TakeDamage(damageDef.damage, damageDef.damType);
			}
		}
	}
}
