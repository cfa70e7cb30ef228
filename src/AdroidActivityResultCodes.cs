/*
 * Activity result codes: OK is -1, canceled 0, and user-defined codes start at 1.
 */
using UnityEngine;

public enum AdroidActivityResultCodes
{
	RESULT_OK = -1,     //0xffffffff 
	RESULT_CANCELED = 0,    //0x00000000 
	RESULT_FIRST_USER = 1   //0x00000001 
}
