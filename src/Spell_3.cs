/*
 * Fireball spell. A real cast moves the spell to the player and launches a Fireball projectile
 * scaled by value2, at speed 3, with no hit limit. The projectile carries a burn damage-over-time
 * effect lasting value4. A warm-up copy takes one Fireball from the pool and returns it.
 */
using UnityEngine;

public class Spell_3 : Spell
{
    float scale;
    public override void Awake()
    {
        curSpell = this;
        id = 3;
        base.Awake();
    }

    public override void Init()
    {
        if (!preInstantiate)
        {
            destroyTime = 5.0f;
            speed = 3.0f;
            scale = spellDef.value2[curLevel];
            transform.position = Game.PlayerM.goPlayer.transform.position;
            Projectile fireball = Game.GetProjectile("Fireball", transform.position, Quaternion.identity);

            fireball.transform.localScale = new Vector3(scale, scale, scale);
            // FireDamage scales the base value, so value3 10 with FireDamage 0.5 burns for 15.
            float burnDamage = spellDef.value3[curLevel] + (spellDef.value3[curLevel] * Game.PlayerM.GetAttribValue(E.Attribs.FireDamage));
            StatusEffectDef statusEffect = Game.StatusEffectM.CreateCustomEffect(E.Attribs.None, spellDef.value4[curLevel], burnDamage, false, "Fireball", E.StatusEffects.DoT);

            // Hit damage uses the same rule on the modified value1 and is dealt as damage type 2.
            float dam = Game.SpellM.GetModifiedDamage(spellDef.value1[curLevel]) + (Game.SpellM.GetModifiedDamage(spellDef.value1[curLevel]) * Game.PlayerM.GetAttribValue(E.Attribs.FireDamage));
            fireball.SetValues(speed, dam, 2, statusEffect, null, false, -1, "Enemy");
            Game.SoundM.Play2DSound(E.SoundList.PlayerSpellFireball, 1, 1);

            //chance to summon a fire hydra on cast
            if (Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.HydraFireSummon)))
            {
                // A successful HydraFireSummon roll also casts spell 17 through SpellM.UseSpell.
                Game.SpellM.UseSpell(17,true);
            }
        }
        else
        {
            Projectile fireball = Game.GetProjectile("Fireball", transform.position, Quaternion.identity);
            Game.ProjectileDead(fireball, "Fireball");
        }
        base.Init();
    }
}
