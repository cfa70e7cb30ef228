/*
 * Draws one skill slot in the skills popup: icon, lock, level bar and selection mark, all found by
 * child name in Awake. SetContents fills the slot from a SkillDef and records the skill id, which
 * ButtonSelectSkill passes to the popup. It also hands the skill and popup to the select button.
 */
using UnityEngine;

public class CmpSkillIcon : MonoBehaviour {
	UISprite spriteSkillIcon;
	UISprite spriteLock;
	UISprite spriteSelected;
	UISprite buttonSelect;
	UISprite spriteBarFillBG;
	Transform containerLevel;
	UISprite spriteFill;
	GameObject spriteDivider;
	SkillDef mySkill;
	bool hasSet;
	
	[HideInInspector] public int id = -1;
	
	void Awake() {
		this.spriteSkillIcon = transform.FindChild("spriteSkillIcon").GetComponent<UISprite>();
		this.spriteLock = transform.FindChild("spriteLock").GetComponent<UISprite>();
		this.buttonSelect = transform.FindChild("buttonSelect").GetComponent<UISprite>();
		this.spriteSelected = transform.FindChild("spriteSelected").GetComponent<UISprite>();
		this.containerLevel = transform.FindChild("containerLevel");
		this.spriteBarFillBG = containerLevel.FindChild("spriteFillBG").GetComponent<UISprite>();
		this.spriteFill = spriteBarFillBG.transform.FindChild("spriteFill").GetComponent<UISprite>();
		this.spriteDivider = spriteBarFillBG.transform.FindChild("spriteDivider").gameObject;
	}
	
	public void SetContents(SkillDef skill, PopupSkills popup) {
		this.id = skill.id;
		this.spriteSkillIcon.spriteName = "skillIcon_" + skill.id.ToString();
		// A maxed skill uses the sprite name with a _gold suffix, so skillIcon_3 becomes
		// skillIcon_3_gold.
		this.spriteSkillIcon.spriteName = skill.GetLevel() == skill.GetPropsMaxPoints() ? this.spriteSkillIcon.spriteName + "_gold" : this.spriteSkillIcon.spriteName;
		
		if (Game.SkillM.IsSkillUnlocked(skill) ) {
			this.spriteLock.gameObject.SetActive(false);
		}  else {
			this.spriteLock.gameObject.SetActive(true);
		}
		this.containerLevel.gameObject.SetActive(true);
		// The bar fill is level over max points, so level 2 of 5 gives 0.4; both casts keep this
		// from being integer division.
		this.spriteFill.fillAmount = ((float)Game.SkillM.GetSkillLevel(skill.id) / (float)skill.GetPropsMaxPoints());
		this.spriteFill.color = Color.white;
		// Unlearned skills are dimmed to 80% grey.
		this.spriteSkillIcon.color = Game.SkillM.GetSkillLevel(skill.id) > 0 ? new Color(1,1,1) : new Color(0.8f,0.8f,0.8f);
		this.buttonSelect.GetComponent<ButtonSelectSkill>().SetSkill(skill, popup);
		this.mySkill = skill;
	}

	public void SetSelect(bool on = false) {
		this.spriteSelected.gameObject.SetActive(on);
	}
}
