/// <summary>
/// The hero's animation state in PlayerController; Default is 0, so an unset state reads as
/// Default.
/// </summary>
public enum PlayerState
{
	Default,
	NotMoving,
	AttackHack,
	AttackSlash,
	Blocking,
	Charge,
	Cheer,
	Hit,
	Stunned,
	UseItem,
	UseSpell,
	Death
}
