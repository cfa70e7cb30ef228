/*
 * Throws values[0] axes, one every 0.1 s of unpaused time, through ThrowAxes. Each is a
 * ThrowingAxe projectile from one unit below the player, with a random speed of 5 to 7.5, aimed at
 * a random enemy when one exists. Awake sizes values to three entries.
 */
using UnityEngine;
using System.Collections;

public class BattleEffectThrowingAxe : BattleEffect {
    void Awake() {
        values = new float[3];
    }

    public override void OnSpawn() {
        StartCoroutine(ThrowAxes(0.1f));
    }

    private void TossAxe() {
        // Base damage is drawn between values[1] and values[2], then raised by ThrowingDamage: 8
        // with 0.25 gives 10.
        var damageAmount = UnityEngine.Random.Range(values[1], values[2]);
        damageAmount += (damageAmount * Game.PlayerM.GetAttribValue(E.Attribs.ThrowingDamage));

        Vector3 startPos = new Vector3(Game.PlayerM.goPlayer.transform.position.x, Game.PlayerM.goPlayer.transform.position.y - 1, Game.PlayerM.goPlayer.transform.position.z);
        Projectile projAxe = Game.GetProjectile("ThrowingAxe", startPos, Quaternion.identity);
        var moveSpeed = UnityEngine.Random.Range(5, 7.5f);
        projAxe.SetValues(moveSpeed, damageAmount, 1);
        Enemy targetEnemy = Game.GetRandomEnemy(true);
		if (targetEnemy != null) {
			Vector3 heading = (targetEnemy.transform.position - projAxe.transform.position).normalized;
			Quaternion angleTo = Quaternion.FromToRotation(transform.up, heading);
			projAxe.transform.rotation = Quaternion.Euler(0, 0, angleTo.eulerAngles.z);
		}
    }

    private IEnumerator ThrowAxes(float delay) {
        // The int is compared against a float count, so values[0] = 2.5 throws three axes.
        for (int i = 0; i < values[0]; i++) {
            TossAxe();
            yield return new CustomWait(delay, () => !Game.Clock.isPaused);
        }
    }
}
