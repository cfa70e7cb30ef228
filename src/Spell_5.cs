/*
 * Frost nova: when cast it attaches to the player, spawns a stationary Iceblast projectile
 * carrying a Slow status effect and level-scaled ice damage, then flashes the screen and plays a
 * sound. On a pre-instantiation pass it only takes one Iceblast projectile and hands it straight
 * back through ProjectileDead.
 */
using UnityEngine;

public class Spell_5 : Spell {
	SpriteRenderer spriteGround;
	float timer;
	float scale = 0.5f;
	float startingAlpha = 0.7f;

	public override void Awake () {
		curSpell = this;
		id = 5;

		spriteGround = transform.FindChild("spriteGround").GetComponent<SpriteRenderer>();

		base.Awake();
	}

	public override void Init () {
		if (!preInstantiate) {
			speed = 0f;
			destroyTime = spellDef.value2[curLevel];

			// Initial positioning
			transform.parent = Game.PlayerM.goPlayer.transform;
			// Sits half a unit below the player's origin; the pooled projectile below is spawned
			// at this position.
			transform.localPosition = Vector3.up * -0.5f;

			// Player status effects
			StatusEffectDef playerEffect = Game.StatusEffectM.CreateCustomEffect(E.Attribs.MaxHP, spellDef.value4[curLevel], spellDef.value3[curLevel], true, "Frost Nova", E.StatusEffects.Slow);

			// Create projectile
			float damage = Game.SpellM.GetModifiedDamage(spellDef.value1[curLevel]); 	// From spell level
			// The ice attribute is a fractional bonus added on top, e.g. base 20 with IceDamage
			// 0.25 gives 20 + 5 = 25.
			damage += damage * Game.PlayerM.GetAttribValue(E.Attribs.IceDamage); 	// From player damage multiplier

			Projectile proj = Game.GetProjectile("Iceblast", transform.position, Quaternion.identity);
			// Speed is 0 here (set above), so the blast stays where it was spawned.
			proj.SetValues(speed, damage, 2, playerEffect, null, false, -1, "Enemy", 5f);

			// Effects
			Game.UI.hud.ScreenFlash(0.2f);
			Game.SoundM.Play2DSound(E.SoundList.PlayerSpellFrostnova);
		}

		else {
			Projectile proj = Game.GetProjectile("Iceblast", transform.position, Quaternion.identity);
			Game.ProjectileDead(proj, "Iceblast");
		}
			
		// Runs on both branches, after destroyTime has been set on a real cast.
		base.Init();
	}
	
	void Update () {
	}
}
