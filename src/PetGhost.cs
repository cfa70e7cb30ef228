/*
 * A ghost pet with two actions. On its timed effect it kills random enemies outright. Separately,
 * after each 3-second cooldown, it starts an attack animation on a non-stationary enemy in its
 * trigger, and that animation's DoAttack call deals the damage.
 */
using UnityEngine;

public class PetGhost : Pet
{
    private float timer = 0.0f;
    private bool canAttack = false;
    private bool isAttacking = false;
    /// <summary>
    /// This cooldown runs on its own timer, separate from actionTimer and the trigger rate.
    /// </summary>
    private float attackRate = 3; // Seconds it'll wait in between targets
    Enemy enemy;

    public override void Update ()
    {
        base.Update();

        if ( actionTimer > modifiedTriggerRate )
        {
	        actionTimer = 0;
            PlayAnimAndDoEffect();
        }

        timer += Game.Clock.deltaTime;
        // canAttack stays true until DoAttack resets the timer.
        canAttack = ( timer >= attackRate );
        
    }

    public override void DoEffect ()
    {
        base.DoEffect();

        Enemy enemy = Game.GetRandomEnemy(true, null, true);
        if (enemy != null)
        {
            // Pet value 2 is the number of kills. A value of 0 or below kills none, and a null
            // pick mid-loop skips that round.
            for (int i = (int)Game.PetM.GetPetValue(petDefID, 2); i > 0; --i)
            {
                if (enemy != null)
                {
                    Game.AddEffectPrefabToDic("fxReap");
                    Game.GetEffect("fxReap", enemy.transform.position, Quaternion.identity);
                    enemy.DeathEffect(-1, false, true);
                }

                enemy = Game.GetRandomEnemy(true, null, true);
            }
        }
    }

    void OnTriggerStay2D (Collider2D other)
    {
        // isAttacking blocks new targets until the animation calls DoAttack, so only one attack is
        // pending at a time.
        if (other.CompareTag("Enemy") && canAttack && !isAttacking)
        {
            Enemy enemy = Game.GetMappedEnemy(other.gameObject);
            if (enemy != null && !enemy.definition.IsStationary())
            {
				isAttacking = true;
                this.enemy = enemy;
                animController.SetTrigger("trigAttack");                
            }
        }
    }

    /// <summary>
    /// Ends the pending attack and restarts the cooldown. The stored enemy takes pet value 1 as
    /// damage and is then cleared.
    /// </summary>
    public override void DoAttack()
    {
        base.DoAttack();

        isAttacking = false;
        timer = 0f;

        if (enemy != null)
        {
            enemy.TakeDamage(Game.PetM.GetPetValue(petDefID, 1), 1, -1, true, false);
            enemy = null;
        }            
    }
}
