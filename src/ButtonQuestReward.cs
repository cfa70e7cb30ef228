/*
 * Opens the quest popup only once progress reaches 1; the callback refreshes game-over quests.
 */
using UnityEngine;

public class ButtonQuestReward : ButtonNGUI {
	public override void OnClick() {
		if(Game.QuestM.GetQuestProgress() >= 1f) {
			base.OnClick();
			Game.QuestM.ShowQuestPopup(CallBack);
		}
	}

	private void CallBack() {
		Game.UI.gameOver.SetQuest();
	}
}
