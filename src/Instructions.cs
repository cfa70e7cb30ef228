using UnityEngine;

/// <summary>
/// In-game tutorial, shown by PlayerManager the first time a character reaches its start position.
/// The steps come in order, each with its own child: containerStep0 attack, containerStep1 block,
/// containerStep2 charge attack. PlayerController reports each action through DidInteraction; while
/// the tutorial is up, Game.instructionsActive holds the player in place.
/// </summary>
public class Instructions : Panel
{
	private GameObject[] containerSteps = new GameObject[3];
	private int curStep;

	public override void Awake()
	{
		base.Awake();
		for (int i = 0; i < containerSteps.Length; i++)
		{
			containerSteps[i] = transform.FindChild("containerStep" + i).gameObject;
		}
	}

	void Start()
	{
		Hide();
	}

	public override void Init(Context ctx = null)
	{
		gameObject.SetActive(true);
		Game.instructionsActive = true;
		curStep = 0;
		ShowStep();
	}

	/// <summary>
	/// action: 0 attack, 1 block, 2 charge attack. Only the action of the current step counts.
	/// </summary>
	public void DidInteraction(int action)
	{
		if (action != curStep)
		{
			return;
		}

		curStep++;
		if (curStep < containerSteps.Length)
		{
			ShowStep();
		}
		else
		{
			Finish();
		}
	}

	private void ShowStep()
	{
		for (int i = 0; i < containerSteps.Length; i++)
		{
			containerSteps[i].SetActive(i == curStep);
		}
	}

	/// <summary>
	/// An endless run started before the tutorial skipped its level setup (Game.StartGame), so the
	/// level is set up here, keeping the environment where the player already stands.
	/// </summary>
	private void Finish()
	{
		Game.instructionsActive = false;
		Game.PlayerM.CurPlayer.sawTutorial = true;
		Game.UI.ShowPanel(UIManager.Panels.HUD);
		if (Game.ActiveGameMode.gameType == E.GameModes.Endless)
		{
			Game.PlayerM.justSawTutorialDontResetLevelPos = true;
			Game.InitLevel();
		}
		Game.UI.hud.UpdateAll();
		SaveDataManager.SavePlayerData();
	}
}
