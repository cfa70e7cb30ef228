/*
 * Collection scopes: FRIENDS is 0 and GLOBAL is 1, though GLOBAL is declared first.
 */
using UnityEngine;

public enum GK_CollectionType
{
	GLOBAL = 1,
	FRIENDS = 0,
}
