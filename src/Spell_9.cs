/*
 * Lightning storm: a real cast sets a lifetime, then Update calls down a strike at a random spot
 * within the spell bounds every value3 seconds of unpaused game time. Each strike is a pooled
 * LightningStrike scaled randomly and by level, with lightning-boosted damage. On a
 * pre-instantiation pass, Init instead calls LitStrike once to request and release ten strikes and
 * their effects.
 */
using UnityEngine;

public class Spell_9 : Spell {
	float timer;
	
	public override void Awake () {
		curSpell = this;
		id = 9;
		base.Awake ();
	}
	
	public override void Init () {
		if (!preInstantiate) {
			speed = 0f;

			destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value1[curLevel]);
		}
		
		else {
			// On the pre-instantiation pass this takes the pool-building branch of LitStrike.
			LitStrike();
		}
		
		base.Init ();
	}
	
	void Update () {
		if (!Game.Clock.isPaused) {
			timer+=Game.Clock.deltaTime;
			// Shoot when timer passes set value
			if (timer >= spellDef.value3[curLevel]) {
				LitStrike();
				// Reset to zero, not reduced by the interval, so overshoot is dropped: interval
				// 0.5 with 0.3 s frames strikes at 0.6 then counts from 0 again.
				timer = 0;
			}
		}
	}

	void LitStrike () {
		if (!preInstantiate) {
			float posX = Random.Range(Game.boundsSpells.min.x, Game.boundsSpells.max.x);
			float posY = Random.Range(Game.boundsSpells.min.y, Game.boundsSpells.max.y);
			// 3.5f makes this a float division, e.g. level 7 adds 2 to a random base between 0.8
			// and 1.5.
			float scale = Random.Range(0.8f, 1.5f) + curLevel/3.5f;

			// Create strike from pool
			LightningStrike strike = Game.GetGeneric<LightningStrike>("LightningStrike", new Vector3(posX, posY, 0), Quaternion.identity);
			strike.transform.localScale = new Vector3 (scale, scale, 1f);

			// Player damage
			float damage = Game.SpellM.GetModifiedDamage(spellDef.value2[curLevel]); // From spell level
			damage += damage * Game.PlayerM.GetAttribValue(E.Attribs.LightningDamage); // From player damage multiplier

			strike.SetValues(damage, scale);

			// The second argument is a random value between 0.6 and 1, so repeated strikes don't
			// all sound identical.
			Game.SoundM.Play2DSound(E.SoundList.PlayerSpellLightning, Random.Range(0.6f, 1f));
		}
		
		else {
			// This section is called only to generate an object pool
			int pool = 10;
			LightningStrike[] strike = new LightningStrike[pool];
			GameObject[] scorch = new GameObject[pool];
			GameObject[] appear = new GameObject[pool];
			
			// All ten of each are requested before any is released, so the loop gets distinct
			// instances instead of reusing one object.
			for (int i=0; i<strike.Length; i++) {
				// Get a list of objects to destroy afterwards
				scorch[i] = Game.GetEffect("fxLightningScorch", transform.position, Quaternion.identity);
				appear[i] = Game.GetEffect("fxAppearRear", transform.position, Quaternion.identity);
				strike[i] = Game.GetGeneric<LightningStrike>("LightningStrike", Vector3.zero, Quaternion.identity);
			}
			
			// Destroy fake objects
			for (int i=0; i<strike.Length; i++) {
				// Strikes are flagged and given zero damage and scale rather than released
				// directly, unlike the effects.
				strike[i].preInstantiate = true;
				strike[i].SetValues(0f, 0f);
				Game.EffectDead(scorch[i], "fxLightningScorch");
				Game.EffectDead(appear[i], "fxAppearRear");
			}
		}
	}
}
