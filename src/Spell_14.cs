/*
 * Ninjitsu spell. A real cast creates the Ninjitsu battle effect at the spell's position with the
 * level's values, lasting the modified value2 duration, and plays the dodge sound. A warm-up copy
 * creates it with the final flag set.
 */
using UnityEngine;

public class Spell_14 : Spell
{
    public override void Awake()
    {
        curSpell = this;
        id = 14;
        base.Awake();
    }

    public override void Init()
    {
        if (!preInstantiate)
        {
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value2[curLevel]);

            float[] spellValues = Game.SpellM.GetAllSpellValues(14, curLevel);
            Game.BattleEffectM.CreateBattleEffect("Ninjitsu", spellValues, transform.position, destroyTime);
            Game.SoundM.Play2DSound(E.SoundList.PlayerDodge, 1, 1);
        }
        else 
        {
            Game.BattleEffectM.CreateBattleEffect("Ninjitsu", null, Vector3.zero, -1, true);
        }
        
        base.Init();
    }
}
