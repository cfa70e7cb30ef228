/*
 * Holy beam: the spell object carries its own Projectile and BoxCollider2D, so on a real cast it
 * attaches to the player, widens the collider and beam sprites by the level's value3, and
 * configures itself as a damaging projectile. It also adds a temporary HPRegen effect for the
 * beam's duration. Update shows the side particles only on certain frames of the beam's centre
 * animation.
 */
using UnityEngine;

public class Spell_8 : Spell {
	Projectile projectile;
	Transform spriteParticles;
	Transform spriteBeam;
	Transform spriteBlast;
	Transform spriteBottom;
	Transform spriteCenter;
	Transform leftSide;
	Transform rightSide;
	BoxCollider2D boxCollider;
	Vector3 initialScale;
	AnimatedSprite animSprite;
	
	public override void Awake () {
		curSpell = this;
		id = 8;

		projectile = this.GetComponent<Projectile>();
		spriteParticles = transform.FindChild ("spriteParticles");
		spriteBeam = transform.FindChild ("spriteBeam");
		spriteBlast = transform.FindChild ("spriteBlast");
		spriteBottom = spriteBeam.FindChild ("spriteBottom");
		spriteCenter = spriteBeam.FindChild ("spriteCenter");
		leftSide = spriteParticles.FindChild ("leftSide");
		rightSide = spriteParticles.FindChild ("rightSide");
		boxCollider = this.GetComponent<BoxCollider2D>();
		animSprite = spriteCenter.GetComponent<AnimatedSprite>();
		
		base.Awake();
	}
	
	void OnEnable () {
		transform.localScale = Vector3.one;
	}
	
	public override void Init () {
		if (!preInstantiate) {
			speed = 0f;
			destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value1[curLevel]);
			transform.parent = Game.PlayerM.goPlayer.transform;
			transform.localPosition = new Vector3(0f, 0f, .25f);
			// Width grows with value3 while height stays fixed at 11.3, e.g. value3 2 gives a 1.78
			// by 11.3 box.
			boxCollider.size = new Vector3(0.89f * spellDef.value3[curLevel], 11.3f, 1f);
			
			// Player damage
			float damage = Game.SpellM.GetModifiedDamage(spellDef.value2[curLevel]); 	// From spell level
			damage += damage * Game.PlayerM.GetAttribValue(E.Attribs.HolyDamage); 		// From player damage multiplier
			
			// Configures this object's own Projectile component rather than a pooled one, so the
			// beam itself deals the damage.
			projectile.SetValues(speed, damage, 2, null, null, true, -1, "Enemy", 5f);
			spriteBeam.localScale = new Vector3 (1f * spellDef.value3[curLevel], 1f, 1f);
			// The side particles move out with the beam width: value3 2 puts them at x = -0.4 and
			// +0.4.
			leftSide.localPosition = new Vector3 (-0.1f + spellDef.value3[curLevel] * -0.15f, 0f, 0f);
			rightSide.localPosition = new Vector3 (0.1f + spellDef.value3[curLevel] *  0.15f, 0f, 0f);

			// Player status effect
			float value = Game.PlayerM.GetAttribValue(E.Attribs.HPRegen);
			// The amount is the negated current HPRegen reading, e.g. regen 3 gives an effect of
			// -3, lasting destroyTime.
			StatusEffectDef customEffect = Game.StatusEffectM.CreateCustomEffect(E.Attribs.HPRegen, destroyTime, -value, false, "Holy");
			Game.StatusEffectM.AddCustomEffect(customEffect);
		}
		
		base.Init();
	}
	
	void Update () {
		if (!Game.Clock.isPaused) {
			if (animSprite != null) {
				// Particles are active only while the centre animation is on frame index 1 or 2.
				spriteParticles.gameObject.SetActive(animSprite.GetCurrentIndex() == 1 || animSprite.GetCurrentIndex() == 2);
			}
		}
	}
}
