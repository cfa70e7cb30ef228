/*
 * A pet that acts only when its cached trigger rate is positive; each action spawns the
 * PetActionOwl prefab and casts a random owned spell.
 */
using UnityEngine;

public class PetOwl : Pet {
    public override void Update ()
    {
        base.Update();

        if ( actionTimer > modifiedTriggerRate && modifiedTriggerRate > 0 )
        {
            PlayAnimAndDoEffect();    

            actionTimer = 0;
        }
    }

    public override void DoEffect ()
    {
        base.DoEffect();
        
        Instantiate(Resources.Load("Prefabs/Pets/PetActionOwl"), transform.position, Quaternion.identity);
        Game.SpellM.DoRandomOwnedSpell();
    }
}
