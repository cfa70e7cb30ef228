/*
 * A pet whose action restores a random amount of stamina to the player, can clear one negative
 * player effect, and plays spark, beam and heal effects.
 */
using UnityEngine;

public class PetFairy : Pet {
    public override void Update ()
    {
        base.Update();

        if (actionTimer > modifiedTriggerRate)
        {
            PlayAnimAndDoEffect();
            actionTimer = 0;
        }
    }

    public override void DoEffect ()
    {
        base.DoEffect();

        // The int Random.Range excludes its upper bound, hence the + 1: with values 3 and 5 the
        // heal is 3, 4 or 5.
        int staminaHealed = Random.Range((int)GetModifiedValue(1), (int)GetModifiedValue(2) + 1);
        Game.PlayerM.ModifyStamina(staminaHealed);

        // Any positive value 3 removes a negative effect on each action.
        if (GetModifiedValue(3) > 0) {
            Game.StatusEffectM.RemovePlayerNegativeEffect();
        }

        Game.AddEffectPrefabToDic("fxFairySpark");
        Game.GetEffect("fxFairySpark", new Vector3(transform.position.x + 0.6f, transform.position.y - 0.2f, 0), Quaternion.identity);

        Game.AddEffectPrefabToDic("fxBeamsGold");
        Game.GetEffect("fxBeamsGold", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);

        Game.SoundM.Play2DSound(E.SoundList.PlayerHealed, 1, 1);
    }
}
