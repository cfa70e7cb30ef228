/*
 * Spawns a fan of numArrows bow launchers at the origin, from the epic or the normal prefab, at
 * angles from -arrowAngle + offset in steps of 2 * arrowAngle / numArrows; 25 and 5 arrows give
 * 10-degree steps. It then calls AnimHack and ends at once.
 */
using UnityEngine;

public class BattleEffectHerosBow : BattleEffect {
    public int numArrows;
    public bool isEpic;
    public float arrowAngle = 25;
    public float offset = 0.1f;

    public override void OnSpawn() {
        float startArrow = -arrowAngle + offset;
        float angleIncrement = (arrowAngle * 2) / numArrows;
        for (int i = 0; i < numArrows; i++) {
            if (isEpic) {
                Game.GetGeneric<HerosBowLauncher>("HerosBowEpic", Vector3.zero, Quaternion.Euler(0, 0, startArrow));
            } else {
                Game.GetGeneric<HerosBowLauncher>("HerosBow", Vector3.zero, Quaternion.Euler(0,0,startArrow));
            }
            startArrow += angleIncrement;
        }

        Game.PlayerM.Controller.AnimHack();
        DestroyEffect();
    }
}
