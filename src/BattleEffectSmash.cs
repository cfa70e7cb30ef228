/*
 * A brief hit area: each enable schedules DestroyEffect after 0.3 s, values[0] sets a uniform
 * scale whenever values change, and enemies entering the trigger take values[1] damage.
 */
using UnityEngine;
using System.Collections;

public class BattleEffectSmash : BattleEffect {
	//values[0] size multiplier
	//values[1] damage amount

	void OnEnable() {
		// Null or wrong-length values are swapped for two zeros, so the index reads in
		// OnValueChange and OnTriggerEnter2D stay in range.
		if (values == null || values.Length != 2) {
			values = new float[2];
		}

		StartCoroutine(Cleanup());
	}

	public override void OnValueChange() {
		transform.localScale = new Vector3(values[0], values[0], values[0]);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag("Enemy")) {
			Enemy enemyScript = Game.GetMappedEnemy(other.gameObject);
            if (enemyScript) {
                enemyScript.TakeDamage(values[1]);
            }				
		}
	}

	IEnumerator Cleanup() {
		yield return new WaitForSeconds(0.3f);
		DestroyEffect();
	}
}
