/// <summary>
/// How PlayerController.SetState treats a change: Normal skips re-entering the current state,
/// Forced always re-enters it.
/// </summary>
public enum TransitionType
{
	Normal,
	Forced
}
