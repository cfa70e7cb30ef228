using UnityEngine;

/// <summary>
/// Intro shown to a brand-new character over the first area. Its start button begins the first
/// endless run, in which the tutorial (Instructions) appears.
/// </summary>
public class PanelIntro : Panel
{
	private ButtonNGUI buttonStart;

	public override void Awake()
	{
		base.Awake();
		buttonStart = transform.FindChild("buttonStart").GetComponent<ButtonNGUI>();
		buttonStart.ClickCallback = StartFirstRun;
	}

	void Start()
	{
		Hide();
	}

	/// <summary>
	/// Starts the first game mode of the endless type.
	/// </summary>
	private void StartFirstRun()
	{
		foreach (GameModeDef mode in Game.Data.gameModes.gameModeData)
		{
			if (mode.gameType == E.GameModes.Endless)
			{
				Game.StartGame(mode);
				return;
			}
		}
	}
}
