/*
 * Selects a skill slot in the skills popup: on click it shows the stored skill's details and marks
 * the parent CmpSkillIcon, found in Awake, as selected.
 */
using UnityEngine;

public class ButtonSelectSkill : ButtonNGUI {
	CmpSkillIcon cmpSkill;
	SkillDef thisSkill;
	PopupSkills parentPopup;

	void Awake() {
		this.cmpSkill = transform.parent.GetComponent<CmpSkillIcon>();
	}
	
	public override void OnClick() {
		base.OnClick();

		this.parentPopup.UpdateSkillInformation(this.thisSkill);
		this.parentPopup.SetSelectedIcon(this.cmpSkill.id);
	}

	public void SetSkill(SkillDef skill, PopupSkills popup) {
		this.thisSkill = skill;
		this.parentPopup = popup;
	}
}
