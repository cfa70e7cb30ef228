/*
 * Fires one Poison projectile from a point one unit below the player, with speed values[0], damage
 * values[1], creature status effect entry 3, and 3 as its count argument. With an enemy present,
 * it turns toward that enemy; RotateTowards with 1000 degrees covers any turn, so it snaps fully.
 * With no enemy it keeps identity rotation.
 */
using UnityEngine;

public class BattleEffectPoison : BattleEffect {
    void Awake() {
        values = new float[3];
    }

    public override void OnSpawn() {
        Vector3 startPos = new Vector3(Game.PlayerM.goPlayer.transform.position.x, Game.PlayerM.goPlayer.transform.position.y - 1, Game.PlayerM.goPlayer.transform.position.z);
        Projectile projPoison = Game.GetProjectile("Poison", startPos, Quaternion.identity);
        CreateFX[] fx = new CreateFX[] { new CreateFX("HitEffect_Poison") };
        projPoison.SetValues(values[0], values[1], 1, Game.StatusEffectM.statusEffectData.creatureEffectData[3], null, false, 3, "Enemy", 5f, fx);

        Enemy targetEnemy = Game.GetRandomEnemy(true);
        if (targetEnemy != null) {
            Quaternion angleTo = Quaternion.LookRotation(targetEnemy.transform.position - projPoison.transform.position);
            projPoison.transform.rotation = Quaternion.RotateTowards(projPoison.transform.rotation, angleTo, 1000);
        }
    }
}
