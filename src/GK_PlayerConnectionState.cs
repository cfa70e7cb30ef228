/*
 * Connection states where Unknown is 0, which makes it the default value.
 */
using UnityEngine;

public enum GK_PlayerConnectionState
{
	Unknown = 0,
	Connected = 1,
	Disconnected = 2
}
