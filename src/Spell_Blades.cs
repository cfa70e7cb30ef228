/*
 * Applies its stored damage to each Enemy-tagged collider entering its trigger, once per entry.
 */
using UnityEngine;

public class Spell_Blades : MonoBehaviour {
	float damage;

	public void SetValues (float dam) {
		damage = dam;
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.CompareTag ("Enemy")) {
			Enemy e = Game.GetMappedEnemy (other.gameObject);
			if (e) {
				e.TakeDamage (damage);
			}
		}
	}
}
