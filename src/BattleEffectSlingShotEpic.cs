/*
 * Fires slingShotBombs SlingShotEpic launchers, one every timeDelay seconds, then ends. It also
 * waits after the last shot, so the defaults of 3 and 1 end it about three seconds after spawning.
 */
using UnityEngine;
using System.Collections;

public class BattleEffectSlingShotEpic : BattleEffect {
    public int slingShotBombs = 3;
    public float timeDelay = 1;

    public override void OnSpawn() {
        StartCoroutine(delayedFire());
    }

    private IEnumerator delayedFire() {
        for (int i = 0; i < slingShotBombs; i++) {
            Game.GetGeneric<SlingShotLauncher>("SlingShotEpic", Vector3.zero, Quaternion.identity);
            yield return new WaitForSeconds(timeDelay);
        }

        DestroyEffect();
	}
}
