using UnityEngine;

/// <summary>
/// TurnBased is 0, the default for an unset match type.
/// </summary>
public enum GK_MatchType
{
	TurnBased = 0, //GKMatchTypeTurnBased turn-based game
	RealTime = 1, //GKMatchTypeRealTime real-time game
}
