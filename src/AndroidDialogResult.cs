/*
 * Outcomes a dialog can report, from yes or no to rating, reminder and closing.
 */
using UnityEngine;

public enum AndroidDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
