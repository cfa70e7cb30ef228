/*
 * Ghost knight spell. A real cast creates one GhostKnight battle effect at (0, 2, 2.7) with a
 * lifetime of -1, so the modified value2 duration only times this object's deactivation. A warm-up
 * copy sets the final flag.
 */
using UnityEngine;

public class Spell_12 : Spell
{
    public override void Awake()
    {
        curSpell = this;
        id = 12;
        base.Awake();
    }

    public override void Init()
    {
        if (!preInstantiate)
        {
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value2[curLevel]);

            Game.BattleEffectM.CreateBattleEffect("GhostKnight", Game.SpellM.GetAllSpellValues(12, curLevel), new Vector3(0, 2, 2.7f), -1);

            Game.SoundM.Play2DSound(E.SoundList.PlayerSpellAura, 1, 1);
        }
        else
        {
            Game.BattleEffectM.CreateBattleEffect("GhostKnight", null, Vector3.zero, -1, true);
        }
        base.Init();
    }
}
