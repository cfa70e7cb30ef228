/*
 * Magic missile spell. A real cast fires one missile per count from the spell's position, each
 * with a random tilt and aimed at a random enemy. Each missile deals the modified value2 damage as
 * Magic and ends after one hit or five seconds. A warm-up copy takes count missiles from the pool
 * and then returns them all.
 */
using UnityEngine;
using System;

public class Spell_1 : Spell
{
    public override void Awake()
    {
        curSpell = this;
        id = 1;
        base.Awake();
    }

    public override void Init()
    {
        // Count adds the MissileCount attribute to value1, so value1 3 with MissileCount 2 fires 5
        // missiles.
        int count = (int)spellDef.value1[curLevel] + (int)Game.PlayerM.GetAttribValue(E.Attribs.MissileCount);

        if (!preInstantiate)
        {
            speed = 5;
            destroyTime = 10;

            for (int i = 0; i < count; i++)
            {
                // Random.Range on ints excludes the upper bound, giving -25 to 24. The spawn
                // rotation and the later Rotate both apply it, so a roll of 10 leaves the missile
                // turned 20 degrees.
                Vector3 amount = new Vector3(0, 0, UnityEngine.Random.Range(0, 50) - 25);
                Projectile proj1 = Game.GetProjectile("MagicMissile", transform.position, Quaternion.Euler(amount));
                proj1.transform.Rotate(amount);

                float dam = Game.SpellM.GetModifiedDamage(spellDef.value2[curLevel]);

                GameObject target = Game.GetRandomEnemyGO();

                proj1.SetValues(speed, dam, (int)E.DamageType.Magic, null, target, false, 1, "Enemy", 5, new[] { new CreateFX("fxBurstShort", E.SoundList.MagicDamage, 0.25f), 
                    new CreateFX("fxMagicMissileHit", E.SoundList.None, 1) }, true);
            }
            Game.SoundM.Play2DSound(E.SoundList.PlayerSpellMagicMissile, 1, 1);
        }
        else
        {

            //very bad optimization, but simple enough for instantiate
            Projectile[] missiles = new Projectile[count];

            for (int i = 0; i < count; i++)
            {
                Projectile proj1 = Game.GetProjectile("MagicMissile", Vector3.zero, Quaternion.identity);
                missiles[i] = proj1;
            }

            //return everything back to pools
            for (int i = 0; i < missiles.Length; i++)
            {
                Game.ProjectileDead(missiles[i], "MagicMissile");
            }
        }
        base.Init();
    }
}
