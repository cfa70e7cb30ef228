/*
 * A pet that acts only while pet value (2, 2) is positive; its effect spawns the PetActionBear
 * prefab at the pet and plays a blunt-hit sound.
 */
using UnityEngine;

public class PetBear : Pet {
    public override void Update ()
    {
        base.Update();

        if (actionTimer > modifiedTriggerRate && Game.PetM.GetPetValue(2, 2) > 0 )
        {
            PlayAnimAndDoEffect();

            // The timer restarts from zero, so any time that overshot the rate is dropped.
            actionTimer = 0;
        }
    }

    public override void DoEffect ()
    {
        base.DoEffect();

        Instantiate(Resources.Load("Prefabs/Pets/PetActionBear"), transform.position, Quaternion.identity);
        Game.SoundM.Play2DSound(E.SoundList.PlayerBluntHit, 1, 1);
    }
}
