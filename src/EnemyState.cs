/// <summary>
/// Five enemy states, from Idle at 0 through Dead at 4, in declared order.
/// </summary>
public enum EnemyState
{
	Idle,
	Moving,
	Attacking,
	Stunned,
	Dead
}
