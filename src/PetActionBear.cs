/*
 * Scales itself to pet value (2, 3) when it wakes, and damages each mapped enemy entering its
 * trigger by pet value (2, 2).
 */
using UnityEngine;

public class PetActionBear : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        float size = Game.PetM.GetPetValue(2, 3);
        transform.localScale = new Vector3(size, size, 1);
    }
	
	private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = Game.GetMappedEnemy(other.gameObject);
            if (enemy)
            {
                enemy.TakeDamage(Game.PetM.GetPetValue(2, 2), -1, -1, true, false);
            }
        }
    }
}
