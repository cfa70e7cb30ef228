/*
 * A blast that grows from scale 0.5 by 20 per unpaused second and is destroyed past scale 10,
 * after about 0.48 seconds. It deals player level times 25 damage to each enemy it touches and
 * stuns it with 2: a level 4 player deals 100.
 */
using UnityEngine;

public class PlayerBlast : MonoBehaviour {

    Transform _transform;

    // Changable
    float speed = 25;
    float scale = 0.5f;
	float destroyScale = 10;
    float levelDamage = 25;
        
	
	void Awake () {
		_transform = GetComponent<Transform>();
	}
	
	void Update () {
        if (Game.Clock.isPaused)
            return;

        scale += Game.Clock.deltaTime * 20;
		_transform.localScale = new Vector3(scale, scale, 0);

		if ( scale > destroyScale )
			Destroy(gameObject);
	}

	void OnTriggerEnter2D(Collider2D other) {

		if (other.CompareTag("Enemy")) {
			Enemy enemy = Game.GetMappedEnemy(other.gameObject);
			if (enemy) {
				enemy.TakeDamage(Game.PlayerM.CurPlayer.level * levelDamage, -1);
                enemy.Stun(2);
			}
		}
	}
}
