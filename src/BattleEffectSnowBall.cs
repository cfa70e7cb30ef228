/*
 * Throws one Snowball projectile from one unit below the player toward a random enemy, with speed
 * values[0], creature status effect entry 0 and an fxSnowballHit on impact. Awake sizes values to
 * two entries.
 */
using UnityEngine;

public class BattleEffectSnowBall : BattleEffect {
    void Awake() {
        values = new float[2];
    }

	public override void OnValueChange() {
        base.OnValueChange();

        // The bonuses compound: damage 10 with IceDamage 0.2 becomes 12, then ThrowingDamage 0.5
        // makes it 18. Each further value change applies both again to the already raised number.
        values[1] += (values[1] * Game.PlayerM.GetAttribValue(E.Attribs.IceDamage));
        values[1] += (values[1] * Game.PlayerM.GetAttribValue(E.Attribs.ThrowingDamage));
    }

    public override void OnSpawn() {
		Vector3 startPos = new Vector3(Game.PlayerM.goPlayer.transform.position.x, Game.PlayerM.goPlayer.transform.position.y - 1, Game.PlayerM.goPlayer.transform.position.z);
        Projectile projSnow = Game.GetProjectile("Snowball", startPos, Quaternion.identity);
        CreateFX[] fx = new CreateFX[] { new CreateFX("fxSnowballHit") };
        projSnow.SetValues(values[0], values[1], 1, Game.StatusEffectM.statusEffectData.creatureEffectData[0], null, false, 1, "Enemy", 5f, fx);

        Enemy targetEnemy = Game.GetRandomEnemy(true);
		if (targetEnemy != null) {
			Vector3 heading = (targetEnemy.transform.position - projSnow.transform.position).normalized;
			// Turns from this effect's up axis to the heading and keeps only z, so the shot stays
			// in the 2D plane; with no enemy it keeps identity rotation.
			Quaternion angleTo = Quaternion.FromToRotation(transform.up, heading);
			projSnow.transform.rotation = Quaternion.Euler(0, 0, angleTo.eulerAngles.z);
		}
	}
}
