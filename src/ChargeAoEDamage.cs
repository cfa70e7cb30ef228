/*
 * Deals the player's ChargeAOE attribute value as damage to enemies in the trigger once every
 * tickTime seconds. curTime is one timer shared by all touching enemies and grows once per enemy
 * per stay callback. With several enemies, ticks come sooner, and each tick hits only the enemy
 * whose callback crossed the threshold.
 */
using UnityEngine;

public class ChargeAoEDamage : MonoBehaviour
{
    public float curTime = 0;
    public float tickTime = 0.5f;

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            curTime += Game.Clock.deltaTime;

            if (curTime >= tickTime)
            {
                curTime = 0;
                Enemy enemyScript = Game.GetMappedEnemy(other.gameObject);

                if (enemyScript == null)
                {
                    return;
                }

                var damageAmount = Game.PlayerM.GetAttribValue(E.Attribs.ChargeAOE);
                enemyScript.TakeDamage(damageAmount);
            }
        }
    }
}
