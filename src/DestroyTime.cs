/*
 * Each enable schedules removal after destroyTime seconds, either through the effect pool or with
 * Unity's delayed Destroy.
 */
using UnityEngine;

public class DestroyTime : MonoBehaviour {

    [SerializeField]
    public float destroyTime = 1f;

    [SerializeField]
    public bool poolOnDestroy = false;

	void OnEnable () {
        if (poolOnDestroy) {
            Game.TimedEffectPoolDestroy(gameObject, destroyTime);
        }
        else {
            Destroy(gameObject, destroyTime);
        }
        
	}
	
}
