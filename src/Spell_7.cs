/*
 * Spinning blades: on a real cast the spell parents to the player, scales its vfx child by the
 * level's value3, and gives the child's Spell_Blades its damage. Update then rotates the vfx each
 * unpaused frame, and Spell_Blades deals the damage on contact.
 */
using UnityEngine;

public class Spell_7 : Spell {
	private Transform _transform;
	private Transform _vfxT;
	private Transform vfx;
	private Transform GameFix;

	private Spell_Blades blades;

	public override void Awake () {
		curSpell = this;
		id=7;
		
		_transform = GetComponent<Transform>();
		vfx = _transform.FindChild("vfx");
		GameFix = vfx.FindChild("2DGameFix");
		blades = vfx.GetComponent<Spell_Blades>();
		
		base.Awake();
	}
	void OnEnable () {
		// Resets scale each time the object is enabled again, so a reused instance starts from 1.
		_transform.localScale = Vector3.one;
	}
	public override void Init () {
		if (!preInstantiate) {
			speed = 0f;

			destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value1[curLevel]);
			vfx.localScale = new Vector3(spellDef.value3[curLevel], spellDef.value3[curLevel], spellDef.value3[curLevel]);

			// Position on player
			transform.SetParent(Game.PlayerM.goPlayer.transform, false);
			transform.localPosition = Vector3.zero;

			blades.SetValues(Game.SpellM.GetModifiedDamage(spellDef.value2[curLevel]));
		}

		base.Init();
	}
	
	void Update () {
		if (vfx != null) {
			if (!Game.Clock.isPaused) {
				// 250 degrees per second of game time, e.g. 0.5 s turns it 125 degrees; nothing
				// turns while paused.
				vfx.Rotate(new Vector3(0f, 0f, 250f * Game.Clock.deltaTime));
			}
		}
	}
}
