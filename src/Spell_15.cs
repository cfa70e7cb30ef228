/*
 * Chakra spell. A real cast creates the Chakra battle effect at the origin with the level's values
 * and plays the healed sound, without passing a duration. A warm-up copy creates it with both
 * trailing flags set.
 */
using UnityEngine;

public class Spell_15 : Spell
{
    public override void Awake()
    {
        curSpell = this;
        id = 15;
        base.Awake();
    }

    public override void Init()
    {
        if (!preInstantiate)
        {
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value2[curLevel]);

            float[] spellValues = Game.SpellM.GetAllSpellValues(15, curLevel);
            Game.BattleEffectM.CreateBattleEffect("Chakra", spellValues, new Vector3());
            Game.SoundM.Play2DSound(E.SoundList.PlayerHealed, 1, 1);
        }
        else
        {
            Game.BattleEffectM.CreateBattleEffect("Chakra", null, Vector3.zero, -1, true,true);
        }

        base.Init();
    }
}
