/*
 * Haste spell. A real cast builds five custom effects for the modified value1 duration, spawns a
 * dust burst at the player and applies every effect. A warm-up copy only fetches and returns the
 * dust burst effect.
 */
using UnityEngine;

public class Spell_4 : Spell
{
    private Transform vfx;

    public override void Awake()
    {
        curSpell = this;
        id = 4;
        Game.AddEffectPrefabToDic("fxDustBurst");

        base.Awake();
    }

    public override void Init()
    {
        if (!preInstantiate)
        {
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value1[curLevel]);

            //adds a attack and move speed boost, attack damage boost
            StatusEffectDef[] statusEffect = 
            {
                Game.StatusEffectM.CreateCustomEffect(E.Attribs.AtkRate, destroyTime, spellDef.value2[curLevel],false,"Haste"),
                Game.StatusEffectM.CreateCustomEffect(E.Attribs.AtkSpeed, destroyTime, spellDef.value2[curLevel],false,"Haste"),
                Game.StatusEffectM.CreateCustomEffect(E.Attribs.MoveSpeedMax, destroyTime, spellDef.value3[curLevel],false,"Haste"),
                Game.StatusEffectM.CreateCustomEffect(E.Attribs.MoveSpeedAccel, destroyTime, 10,false,"Haste"),
                Game.StatusEffectM.CreateCustomEffect(E.Attribs.AirStreamDamage, destroyTime, 20,false,"Haste"),
            };

            // AtkRate and AtkSpeed both receive value2 and MoveSpeedMax receives value3, while
            // MoveSpeedAccel 10 and AirStreamDamage 20 stay fixed at every level.
            GameObject go = Game.GetEffect("fxDustBurst", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);

            for (int i = 0; i < statusEffect.Length; i++)
            {
                Game.StatusEffectM.AddCustomEffect(statusEffect[i], null);
            }
            Game.SoundM.Play2DSound(E.SoundList.PlayerSpellAura, 1, 1);
        }
        else
        {
            GameObject go = Game.GetEffect("fxDustBurst", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);
            Game.EffectDead(go, "fxDustBurst");
        }

        base.Init();
    }
}
