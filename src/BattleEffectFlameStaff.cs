/*
 * Fires fans of flame projectiles out from the player, then ends itself. ShootCR runs numPasses
 * passes, waiting waitBetweenBalls seconds after each one. Each pass spawns numBalls launchers
 * across the arc and pushes each half a unit along its own facing. When the current environment
 * effect is Freeze, each ball also lowers the shared EnviroEffect.curAmount by heatAmount, never
 * below zero. After the last pass it calls the controller's AnimHack and then DestroyEffect.
 */
using UnityEngine;
using System.Collections;

public class BattleEffectFlameStaff : BattleEffect {
	public float offSet;
	public int numBalls;
	public float waitBetweenBalls;
    public float spreadAngle = 25f;
    public int numPasses = 2;
    public float waitBetweenBallMod = 0.5f;
    public float heatAmount = 0.5f;
    private EnviroEffect theEffect;
    public bool heroVersion = false;

    public override void OnSpawn() {
        theEffect = Game.EnviroM.CurEnviro.EnvEffect;
        StartCoroutine("ShootCR");
    }

	private IEnumerator ShootCR() {
		Transform playerT = Game.PlayerM.goPlayer.transform;

        // The arc spans twice spreadAngle: with spreadAngle 25, numBalls 5 and offSet 0, the step
        // is 10 and the balls aim at -25, -15, -5, 5 and 15 degrees; dir stays 1, so every pass
        // sweeps the same way.
        float angleStep = (spreadAngle * 2) / numBalls;
		float dir = 1;
		for (int j = 0; j < numPasses; j++) {
			float curAngle = -spreadAngle + offSet;
			for (int i = 0; i < numBalls; i++) {
				FlameStaffLauncher pFlame = Game.GetGeneric<FlameStaffLauncher>("FlameStaff", playerT.position, Quaternion.Euler(0, 0, curAngle));
                pFlame.heroVersion = heroVersion;
                pFlame.transform.position += pFlame.transform.up * 0.5f; 
				curAngle += (dir * angleStep);

                if (theEffect != null && theEffect.type == EnviroEffectType.Freeze) {
                    EnviroEffect.curAmount -= heatAmount;
                    if(EnviroEffect.curAmount < 0) {
                        EnviroEffect.curAmount = 0;
                    }
                }
			}
			yield return new WaitForSeconds(waitBetweenBalls);
		}

        Game.PlayerM.Controller.AnimHack();
        DestroyEffect();
		yield return null;
	}
	
}
