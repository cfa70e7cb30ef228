/*
 * A wandering tornado that damages and knocks back enemies, removes enemy projectiles it touches,
 * and bursts into debris when time runs out. It plays three AnimatedSprite children in sequence.
 * Once unpaused time passes values[1], Update stops sprite1 looping and hooks LaunchDebris to its
 * callback and DestroyEffect to sprite2's, so the ending follows the animations rather than a
 * timer.
 */
using UnityEngine;
using System;

public class BattleEffectTornado : BattleEffect {
	//values[0] bleed damage rate
    //values[1] time active
	//values[2] scale size
	//values[3] amount of debris to fire.
	//values[4] odds that the tornado will be big (static when this effect is called)
	private float timer;
	private bool isOver = false;
	private Projectile debrisPrefab;
    private float moveMagnitude = 5f;

    AnimatedSprite[] sprites = new AnimatedSprite[3];

    void Awake() {
        values = new float[5];
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i] = transform.FindChild("sprite" + i.ToString()).GetComponent<AnimatedSprite>();
        }
    }

    void OnEnable() {
		timer = 0;
		isOver = false;

        foreach (AnimatedSprite sprite in sprites)
        {
            sprite.Reset();
        }

        sprites[0].gameObject.SetActive(true);
        sprites[0].Play();
        // A repeatTimes of -1 keeps the middle sprite looping until Update sets it to 0.
        sprites[1].repeatTimes = -1;
    }

	public override void OnValueChange() {
		base.OnValueChange();
		// Scale x is randomly negated to mirror the tornado; a big roll multiplies size by 1.5, so
		// values[2] = 2 becomes 3, and shows the Mega Tornado text.
		int dir = UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1;
        bool isBig = Utils.RollChance(values[4]);
        float useSize = isBig ? values[2] * 1.5f : values[2];
		transform.localScale = new Vector3(useSize * dir, useSize, 1);	
		if (isBig) {
			Game.UI.hud.ShowEffectText("Mega Tornado!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
	}

	public override void Update() {
		base.Update();

		float delta = Game.Clock.deltaTime;
		// Each frame it drifts by a random amount of up to 5 units per second on each axis, scaled
		// by the clock's delta; this movement does not check isPaused.
		transform.Translate(new Vector3(UnityEngine.Random.Range(-moveMagnitude, moveMagnitude) *delta, UnityEngine.Random.Range(-moveMagnitude, moveMagnitude)*delta), Space.World);
		//Don't count frozen time.
		if (!Game.Clock.isPaused) {
			timer += delta;	
		}		

		// isOver makes the ending hooks install only once, even though timer keeps rising.
		if (timer > values[1] && !isOver) {
			isOver = true;
            sprites[1].repeatTimes = 0;
            sprites[1].callback = LaunchDebris;
            sprites[2].callback = DestroyEffect;
        }

	}

    void OnTriggerEnter2D(Collider2D other) {
        if (!Game.Clock.isPaused && other.CompareTag("Enemy")) {
            Enemy enemyScript = Game.GetMappedEnemy(other.gameObject);
            if (enemyScript) {
                enemyScript.TakeDamage(values[0]);
                enemyScript.Knockback(0.5f);
            }
        } else {
            EnemyProjectile enemyProjectile = other.GetComponent<EnemyProjectile>();
            if (enemyProjectile) {
                enemyProjectile.DestroyEffect();
            }
        }
    }

    private void LaunchDebris() {
        // The count comes from values[3] as a float bound, so 2.5 launches three pieces.
        for (int i = 0; i < values[3]; i++) {
            Projectile projtl = Game.GetProjectile("Debris", transform.position, Quaternion.identity);
            // Each piece gets a speed from 7.5 to 11, integer damage from 15 to 54, a last
            // argument of 1 or 2 and a random heading from 0 to 359 degrees.
            projtl.SetValues(UnityEngine.Random.Range(7.5f, 11), UnityEngine.Random.Range(15, 55), 1, null, null, false, UnityEngine.Random.Range(1, 3));
            projtl.transform.Rotate(new Vector3(0, 0, UnityEngine.Random.Range(0, 360)));
        }
    }

}
