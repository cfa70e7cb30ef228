using UnityEngine;

/// <summary>
/// One movement pattern of a battle object. The arrays are parallel: entry k holds the position
/// the object walks to, how long it waits there, its speed factor on the way and whether it may
/// make a ranged attack there. A position with zero x and z means "the player's position".
/// </summary>
public class MovementDef {

	public Vector3[] movePos;
	public float[] positionDelay;
	public float[] positionSpeed;
	public bool[] rangeAttack;
	// Index at which the object stops following the pattern; -1 stops a non-boss after its first
	// position and never stops a boss.
	public int stopIndex;

	public MovementDef(Vector3[] _movePos, float[] _positionDelay, float[] _positionSpeed, bool[] _rangeAttack, int _stopIndex)
	{
		movePos = _movePos;
		positionDelay = _positionDelay;
		positionSpeed = _positionSpeed;
		rangeAttack = _rangeAttack;
		stopIndex = _stopIndex;
	}
}
