/*
 * Tornado spell. A real cast creates one Tornado battle effect for the level at a randomly shifted
 * position and plays the mana sound. A warm-up copy creates it with the final flag set.
 */
using UnityEngine;
using System;

public class Spell_16 : Spell
{
    public override void Awake()
    {
        curSpell = this;
        id = 16;
        base.Awake();
    }

    public override void Init()
    {

        if (!preInstantiate)
        {
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value2[curLevel]);

            float[] spellValues = Game.SpellM.GetAllSpellValues(16, curLevel);

            //randomly shift the tornado
            Game.BattleEffectM.CreateBattleEffect("Tornado", spellValues,
                        new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f),
                                    UnityEngine.Random.Range(2.5f, 3.25f), -0.1f));
            Game.SoundM.Play2DSound(E.SoundList.PlayerMana, 1, 1);
        }
        else
        {
            //un-instantiate the tornado
            Game.BattleEffectM.CreateBattleEffect("Tornado", null, Vector3.zero, -1, true);
        }
        base.Init();
    }
}
