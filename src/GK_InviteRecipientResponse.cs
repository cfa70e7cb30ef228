/*
 * Invite responses numbered 0 to 5, where Accepted is 0 and therefore the default.
 */
using UnityEngine;



public enum GK_InviteRecipientResponse
{
	Accepted = 0,
	Declined = 1,
	Failed = 2,
	Incompatible = 3,
	UnableToConnect = 4,
	NoAnswer = 5
}
