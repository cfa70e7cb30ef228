/*
 * Hydra spell. value2 sets both the modified duration and the number of hydras. The first hydra
 * appears at (0, 2) and the rest at random spots, each with a lifetime argument of -1. A warm-up
 * copy creates the hydras with the final flag set and then destroys each one.
 */
using UnityEngine;

public class Spell_17 : Spell
{
    public override void Awake()
    {
        curSpell = this;
        id = 17;
        base.Awake();
    }

    public override void Init()
    {
        if (!preInstantiate)
        {
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value2[curLevel]);

            // The loop compares against the float, so value2 2.5 gives 3 hydras here, while the
            // warm-up cast to int gives 2.
            for (int i = 0; i < spellDef.value2[curLevel]; i++)
            {
                //the first one placement is pre-determined
                Vector3 vPos = (i == 0) ? new Vector3(0, 2, 0) : new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(0.5f, 6f), 0);
                Game.BattleEffectM.CreateBattleEffect("Hydra", Game.SpellM.GetAllSpellValues(17, curLevel), vPos, -1);
            }
            Game.SoundM.Play2DSound(E.SoundList.PlayerSpellAura, 1, 1);
        }
        else
        {
            //un-instantiate the hydra
            BattleEffect[] bEffects = new BattleEffect[(int)spellDef.value2[curLevel]];

            for (int i = 0; i < (int)spellDef.value2[curLevel]; i++)
            {
                bEffects[i] = Game.BattleEffectM.CreateBattleEffect("Hydra", Game.SpellM.GetAllSpellValues(17, curLevel), Vector3.zero, -1,false,true);

            }

            for (int i = 0; i < bEffects.Length; i++)
            {
                bEffects[i].DestroyEffect();
            }
        }
        base.Init();
    }
}
