/*
 * Damages any mapped enemy entering the trigger, but only while the AirStreamDamage attribute is
 * positive; the damage is the player's speed percent times that attribute.
 */
using UnityEngine;

public class Airstream : MonoBehaviour
{
	void OnTriggerEnter2D (Collider2D other) {
		if (other.CompareTag("Enemy")) {
			Enemy enemy = Game.GetMappedEnemy(other.gameObject);
			if (enemy && Game.PlayerM.GetAttribValue(E.Attribs.AirStreamDamage) > 0) {
				float damage = Game.PlayerM.Controller.GetSpeedPercent() * Game.PlayerM.GetAttribValue(E.Attribs.AirStreamDamage);
				enemy.TakeDamage (damage, -1);
			}
		}
	}
}
