/*
 * Launches one LightningBall projectile at a random enemy and ends the effect in the same call.
 * Damage is values[2] raised by the LightningDamage attribute, so 10 with 0.3 gives 13. values[0]
 * is cast to int for the projectile's count argument. Awake sizes values to four entries.
 */
using UnityEngine;

public class BattleEffectLightningBall : BattleEffect {
    //values[0] is amount of enemies to zap.
    //values[2] is damage amount.

    void Awake() {
        values = new float[4];
    }

    public override void OnValueChange() {
        base.OnValueChange();
    }

    public override void OnSpawn() {
        Projectile projScript = Game.GetProjectile("LightningBall", transform.position, Quaternion.identity);
        GameObject targetEnemy = Game.GetRandomEnemyGO(true);

        float damage = values[2] + values[2] * Game.PlayerM.GetAttribValue(E.Attribs.LightningDamage);
        CreateFX[] fx = new CreateFX[] { new CreateFX("fxLightningballHit") };
        projScript.SetValues(8, damage, 2, null, targetEnemy, false, (int)values[0], "Enemy", 5f, fx);

        projScript.transform.localScale = Vector3.one;
        projScript.rotateSpeed = 2500;

        DestroyEffect();
    }
}
