/*
 * Damages the Player-tagged collider on entry, then every quarter second while it stays inside.
 */
using UnityEngine;

public class DamageOnCollision : MonoBehaviour
{
	/// <summary>
	/// Starting at 1 makes the first contact frame exceed 0.25 and deal damage at once.
	/// </summary>
	float Timer = 1.0f;
    static DamageDef damageData = new DamageDef(null, 1, -1, null, false, 4f, null, "", null);

	void OnTriggerStay2D( Collider2D Other )
	{
		if( Other.CompareTag( "Player" ) )
		{
			Timer += Time.deltaTime;
			if( Timer > 0.25f )
			{
				Timer = 0.0f;

				Game.PlayerM.TakeDamage( damageData );
			}
		}
	}
}
