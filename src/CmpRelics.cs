/*
 * A player-panel tab with no behavior of its own, keeping CmpActiveTab's empty Init and
 * UpdateSelected.
 */
using UnityEngine;

public class CmpRelics : CmpActiveTab
{
}
