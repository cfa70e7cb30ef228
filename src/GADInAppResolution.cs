/*
 * Four purchase resolution codes: 0 is success, and 1 to 3 are the other outcomes.
 */
using UnityEngine;



public enum GADInAppResolution
{
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
}
