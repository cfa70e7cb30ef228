/*
 * Spawns a single SlingShot launcher at the origin through Game.GetGeneric and ends the effect in
 * the same spawn call.
 */
using UnityEngine;

public class BattleEffectSlingShot : BattleEffect {
    private GameObject slingShotPrefab;

    void Awake() {
        slingShotPrefab = Resources.Load("Prefabs/UseItems/SlingShot") as GameObject;
    }

    public override void OnSpawn() {
        Game.GetGeneric<SlingShotLauncher>("SlingShot", Vector3.zero, Quaternion.identity);
        DestroyEffect();
    }
}
