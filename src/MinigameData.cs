using UnityEngine;

public class MinigameData
{
	/// <summary>
	/// Indexed by GameModeDef.minigameID, which is also the index of the minigame's panel
	/// (cmpMinigame0 and on) in PanelMinigame.
	/// </summary>
	public MinigameDef[] data = new MinigameDef[1];

	public MinigameData()
	{
		data[0] = new MinigameDef("TargetRange");
	}
}
