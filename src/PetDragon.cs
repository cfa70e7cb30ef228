/*
 * A pet that fires three fire projectiles aimed at a random enemy each time its action timer
 * passes the trigger rate. The damage is computed once in Start.
 */
using UnityEngine;

public class PetDragon : Pet {

    float damage = 0;

    public override void Start()
    {
        base.Start();

        // Value 3 is raised by the FireDamage fraction: 10 with 0.5 becomes 15. Later attribute
        // changes are not picked up.
        damage = Game.PetM.GetPetValue(petDef.id, 3);
        damage += damage * Game.PlayerM.GetAttribValue(E.Attribs.FireDamage);
    }

    public override void Update()
    {
        base.Update();

        if (actionTimer > modifiedTriggerRate)
        {
            PlayAnimAndDoEffect();

            actionTimer = 0;
        }
    }

    public override void DoEffect()
    {
        base.DoEffect();

        Quaternion rot = Quaternion.identity;
        // With no enemy found, rot stays identity and the spread points straight along the world's
        // up axis.
        Enemy enemy = Game.GetRandomEnemy(true, null, false);
        if (enemy != null)
        {
            Vector3 dir = (enemy.transform.position - transform.position).normalized;
            rot = Quaternion.FromToRotation(transform.up, dir);
        }

        for (int i = 0; i < 3; ++i)
		{
            // Each projectile spawns 0.5 above the pet.
            Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
            Projectile proj = Game.GetProjectile("PetActionDragon", pos, Quaternion.identity);
            proj.SetValues(4, damage, 2, Game.StatusEffectM.statusEffectData.creatureEffectData[1], null, false, -1, "Enemy", 5);
			// Angles of -15, 0 and +15 degrees are added to the aim angle, giving a fan of three
			// shots.
			proj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -15 + i * 15 + rot.eulerAngles.z));
        }
        
        Game.SoundM.Play2DSound(E.SoundList.PlayerSpellFireball, 1, 1);
    }
}
