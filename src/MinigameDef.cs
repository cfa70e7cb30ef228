using UnityEngine;

/// <summary>
/// A minigame; Game.StartGame picks the minigame's setup by its name.
/// </summary>
public class MinigameDef {

	public string name;

	public MinigameDef(string _name)
	{
		name = _name;
	}
}
