/*
 * Forwards DoEffect and DoDestroyEffect to the BattleEffect found in Awake on this object or a
 * parent; if none is found, battleEffect stays null.
 */
using UnityEngine;

public class BattleEffect_AnimController : MonoBehaviour {
	private BattleEffect battleEffect;

	void Awake() {
		if (transform.GetComponentInParent<BattleEffect>() != null) {
			battleEffect = transform.GetComponentInParent<BattleEffect>();
		}
	}

	public void DoEffect() {
		battleEffect.DoEffect();
	}

	public void DoDestroyEffect() {
		battleEffect.DestroyEffect();
	}
}
