/*
 * Berserk buff: a real cast applies three custom status effects to the player (Damage,
 * PlayerScale, HPRegen), all lasting the spell's modified duration, plus a gold beam effect and a
 * sound. A pre-instantiation pass only spawns and releases the beam effect.
 */
using UnityEngine;

public class Spell_6 : Spell {
	Transform vfx;

	public override void Awake () {
		curSpell = this;
		id = 6;

		// Registered before base.Awake so Init can request this effect by name.
		Game.AddEffectPrefabToDic("fxBeamsGold");
		
		base.Awake();
	}
	
	public override void Init () {
		if (!preInstantiate) {
			// The same duration is reused for every buff, so all three last exactly as long as the
			// spell object.
			destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value1[curLevel]);

			StatusEffectDef[] customEffects = new StatusEffectDef[3];
			
			// Damage
			customEffects[0] = Game.StatusEffectM.CreateCustomEffect(E.Attribs.Damage, destroyTime, spellDef.value2[curLevel], true, "Berserk");
			
			// Scale up
			customEffects[1] = Game.StatusEffectM.CreateCustomEffect(E.Attribs.PlayerScale, destroyTime, spellDef.value4[curLevel], false, "Berserk");

			// HP Regen
			customEffects[2] = Game.StatusEffectM.CreateCustomEffect(E.Attribs.HPRegen, destroyTime, spellDef.value3[curLevel], false, "Berserk");
		
			Game.GetEffect("fxBeamsGold", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);
			
			// Effects are only added after all three are built and the visual is spawned.
			for (int i=0; i<customEffects.Length; i++) {
				Game.StatusEffectM.AddCustomEffect(customEffects[i]);
			}
			
			Game.SoundM.Play2DSound(E.SoundList.PlayerSpellAura);
		}

		else {
			// Spawned ten units below the origin and released immediately.
			GameObject auraVFX = Game.GetEffect("fxBeamsGold", Vector3.down*10f, Quaternion.identity);
			Game.EffectDead(auraVFX, "fxBeamsGold");
		}

		base.Init();
	}
}
