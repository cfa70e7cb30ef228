/*
 * Opens the quest popup; its callback refreshes the game-over quest display.
 */
using UnityEngine;

public class ButtonQuest : ButtonNGUI {
	public override void OnClick() {
		base.OnClick();
		Game.QuestM.ShowQuestPopup(CallBack);
	}

	private void CallBack() {
		Game.UI.gameOver.SetQuest();
	}
}
