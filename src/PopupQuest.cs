/*
 * On start, fills the quest popup from the current quest: title, description and quest icon, or a
 * no-quest message when there is none. A quest at full progress shows its reward text under a
 * Quest Complete title. Opening the popup grants that reward right away.
 */
using UnityEngine;

public class PopupQuest : NGUIPopup {
	UILabel labelTitle;
	UILabel labelDesc;
	UISprite spriteIcon;

	public override void Awake() {
		base.Awake();
		this.labelTitle = this.transform.FindChild("containerBG").FindChild("labelTitle").GetComponent<UILabel>();
		this.labelDesc = this.transform.FindChild("containerBG").FindChild("labelDesc").GetComponent<UILabel>();
		this.spriteIcon = this.transform.FindChild("containerBG").FindChild("spriteIcon").GetComponent<UISprite>();
		
		
	}
	
	public override void Start() {
		base.Start();
		string tSpriteName = spriteIcon.spriteName;

		string tTitle = "No Quests";
		string tDesc = "You do not currently have a quest.";
		string tReward = string.Empty;
		bool tComplete = false;
		if (Game.QuestM.GetQuest() != null) {
			tTitle = Game.QuestM.GetQuest().name;
			tDesc =Game.QuestM.GetQuestDesc();
			tSpriteName = Game.UI.GetQuestIconName(false);
			// Progress is a fraction, and 1 or more counts as done.
			tComplete = (Game.QuestM.GetQuestProgress() >= 1);
			if (tComplete) {
				tReward = Game.QuestM.GetRewardText();
			}
		}

		this.labelTitle.text = tComplete ? "Quest Complete!" : tTitle;
		this.labelDesc.text = tComplete ? tReward : tDesc;
		this.spriteIcon.spriteName = tSpriteName;
		
		if (tComplete) {
			Game.QuestM.Reward();
		}
	}

	
}
