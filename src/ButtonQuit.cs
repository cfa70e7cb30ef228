/*
 * Quit button shown only while the player is alive and the UI allows quitting; clicks outside the
 * HUD do nothing, and on the HUD it asks for confirmation before ending the run.
 */
using UnityEngine;

public class ButtonQuit : ButtonNGUI {
	
	void Start() {
		gameObject.SetActive(Game.PlayerM.isAlive && Game.UI.ShouldShowQuit);
	}

	public override void OnClick() {
		if(Game.UI.curPanel == UIManager.Panels.HUD){
			base.OnClick();
			Game.PopupM.CreateConfirmation(new object[]{"CONFIRM", "Are you sure you want to Quit?"}, false, new System.Action(Callback), null, null);
		}
	}
	
	void Callback() {
		// Marks quitLast before ending the run, forcing game over when the player is already
		// dying.
		Game.PlayerM.quitLast = true;
		if(Game.PlayerM.isDying)
		{
			Game.PlayerM.ForceGameOver();
		}
		else
		{
			Game.PlayerM.GameOver(false, false);
		}
		Game.PopupM.RemoveActivePopup(false);
	}
}
