/// <summary>
	/// This script is to be attached to the transform containing the animator of the boss..
	/// The following functions will then be called from the sprite in the animation to insure correct timing and events are met..
	/// </summary>
using UnityEngine;

/// <summary>
/// Sits on the animator child; its parent must carry the BattleObject and BossController.
/// </summary>
public class BossAnimEvent : MonoBehaviour
{
	BattleObject BattleObject;
	BossController bossController;
	
	void Awake()
	{
		BattleObject = transform.parent.GetComponent<BattleObject> ();
		bossController = transform.parent.GetComponent<BossController>();
    }

    public void RangedAttack(int damageIndex)
    {
        BattleObject.enemy.RangeAttack(bossController.boss.GetDamageData(damageIndex), string.Empty);        
    }

    public void Attack(int damageIndex)
    {
        bool wasBlocked = BattleObject.enemy.AttackPlayer(altDamageData: bossController.boss.GetDamageData(damageIndex));
        // Lets the active state react to whether the bite was blocked.
        bossController.boss.activeState.OnBlock(wasBlocked);
    }
}
