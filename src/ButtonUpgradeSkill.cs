/*
 * Spends one skill point on the current skill and keeps the upgrade button in step with it. With
 * points left, a click upgrades only an unlocked, unmaxed skill; it then refreshes the skills
 * popup, plays a sound and flashes the selected icon and the points label. With no points left it
 * shows an out-of-points message. SetContents stores the skill and popup and must run before any
 * click.
 */
using UnityEngine;

public class ButtonUpgradeSkill : ButtonNGUI {
	SkillDef skill;
	UILabel labelButton;
	PopupSkills popup;
	CmpSkillIcon skillIcon;

	public override void Awake() {
		base.Awake();
		labelButton = transform.FindChild("labelButton").GetComponent<UILabel>();
	}
	
	public override void OnClick() {
		if (Game.PlayerM.CurPlayer.skillPoints > 0) {
			//check completion
			if (!Game.SkillM.IsSkillMaxed(this.skill.id) && Game.SkillM.IsSkillUnlocked(this.skill)) {
				base.OnClick();
				//add point and refresh stuffs
				Game.SkillM.AcquiredSkill(this.skill);
				
				//refresh stuffs
				
				this.popup.UpdateSkillInformation(this.skill);
	
				// Maxing the skill redraws all unlocked skills; otherwise only the selected icon
				// is redrawn.
				if (Game.SkillM.IsSkillMaxed(this.skill.id)) {
					this.popup.UpdateUnlockedSkills();
				} else {
					this.popup.UpdateSelectedIcon();
				}
				if (Game.SkillM.IsSkillMaxed(this.skill.id)) {
					Game.SoundM.Play2DSound(E.SoundList.UIAchievementComplete, 1f, 1f);
				} else {
					Game.SoundM.Play2DSound(E.SoundList.PlayerUseItem, 1f, 1f);
				}
				Game.UI.StartCoroutine(DQUtils.FlashWidgetAlpha(new object[] {this.popup.gridIcons[this.popup.selectedID].transform.FindChild("spriteFlash").GetComponent<UISprite>(),0.1f}));
				Game.UI.StartCoroutine(DQUtils.ScaleBounce(new object[] {this.popup.labelSkillPoints.transform, 0.15f, 0.07f,0.07f}));
				this.SetContents(this.skill, this.popup);
			}
		} else {
			base.OnClick();
			Game.PopupM.CreateConfirmation(new object[] {"OUT OF POINTS", "Level up to receive more Skill Points"}, true, null, null, null);
		}
	}

	public void SetContents(SkillDef skillDef, PopupSkills pop) {
		this.skill = skillDef;
		this.popup = pop;
		SetFlash((Game.PlayerM.CurPlayer.skillPoints > 0));
		this.labelButton.color = Game.PlayerM.CurPlayer.skillPoints > 0 ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
		// Hides the button once the skill is at max level or is still locked.
		this.gameObject.SetActive(this.skill.GetLevel() != this.skill.GetPropsMaxPoints() && Game.SkillM.IsSkillUnlocked(this.skill));
		this.popup.UpdateRespec();
	}
}
