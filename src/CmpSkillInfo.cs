/*
 * Fills the skills popup's detail panel for one skill and passes the skill on to the upgrade
 * button. Descriptions replace the [value] token with a green-coloured number. That number is the
 * base property value for an unlearned skill and the player's current skill value once the skill
 * is learned. The next-level text uses the gain to the next level instead. SetContents needs Awake
 * to have found the child widgets first.
 */
using UnityEngine;

public class CmpSkillInfo : MonoBehaviour {
	UILabel labelName;
	UILabel labelDesc;
	UILabel labelLevel;
	UILabel labelNext;
	UILabel labelNextTitle;
	UILabel labelButton;
	UILabel labelReqSkill;
	UISprite spriteArrow;
	ButtonUpgradeSkill buttonUpgrade;
	PopupSkills popup;

	void Awake() {
		this.labelName = transform.FindChild("labelName").GetComponent<UILabel>();
		this.labelDesc = transform.FindChild("labelDesc").GetComponent<UILabel>();
		this.labelLevel = transform.FindChild("labelLevel").GetComponent<UILabel>();
		this.labelNext = transform.FindChild("labelNext").GetComponent<UILabel>();
		this.labelNextTitle = transform.FindChild("labelNextTitle").GetComponent<UILabel>();
		this.labelButton = transform.FindChild("buttonBuy").FindChild("labelButton").GetComponent<UILabel>();
		this.labelReqSkill = transform.FindChild("labelReqSkill").GetComponent<UILabel>();
		this.spriteArrow = transform.FindChild("spriteArrow").GetComponent<UISprite>();
		this.buttonUpgrade = transform.FindChild("buttonBuy").GetComponent<ButtonUpgradeSkill>();
	}
	
	public void SetContents(SkillDef skill, PopupSkills pop) {
		this.popup = pop;
		this.labelName.text = skill.name;
		// A zero entry in ownedSkills for this id means the base property value is shown.
		if (Game.PlayerM.CurPlayer.ownedSkills[skill.id] == 0) {
			float thisVal = Mathf.Abs(Game.UI.GetAttribDisplayValue(skill.GetPropsAttrib(),skill.GetPropsValue(), false, null));
			this.labelDesc.text = skill.desc.Replace("[value]", "[4CFF4C]" + thisVal.ToString() + "[-]");
		} else {
			E.Attribs attrib = skill.GetPropsAttrib();
			float val = Game.SkillM.GetPlayerSkillValue(skill.id);
			float attribValue = Game.UI.GetAttribDisplayValue(attrib,val, false, null);
			float attribDisplayValue = Mathf.Abs(attribValue);
			this.labelDesc.text = skill.desc.Replace("[value]", "[4CFF4C]" + attribDisplayValue.ToString() + "[-]");
		}
		
		// Only magnitudes are shown: Mathf.Abs drops the sign, and the next-level text always adds
		// a plus.
		float displayNextValue = Mathf.Abs(Game.UI.GetAttribDisplayValue(skill.GetPropsAttrib(),Game.SkillM.GetNextSkillDifference(skill), false, null));
		this.labelNext.text = skill.nextDesc.Replace("[value]", "[4CFF4C]+" + displayNextValue.ToString() + "[-]");
		
		
		
		if (skill.GetLevel() > 0) {
			this.labelLevel.color = Color.white;
			this.labelLevel.text = "Lv. " + skill.GetLevel().ToString() + "/" + skill.GetPropsMaxPoints().ToString();
			// At max level the text becomes a green Maxed, so Lv. 5/5 never shows.
			this.labelLevel.text = skill.GetLevel() == skill.GetPropsMaxPoints() ? "[4CFF4C]Maxed" : this.labelLevel.text;
		} else {
			this.labelLevel.color = GameDetails.GetColor(E.Colors.DamageRed);
			this.labelLevel.text = "not learned";
		}
		this.labelReqSkill.text = (!Game.SkillM.IsSkillUnlocked(skill)) ? "req " + Game.SkillM.GetSkillReq(skill) : string.Empty;
		// The hint arrow shows only for players below level 5 who have points and an unlocked
		// skill that is not yet maxed.
		this.spriteArrow.gameObject.SetActive((Game.SkillM.IsSkillUnlocked(skill)) && Game.PlayerM.CurPlayer.skillPoints > 0 && Game.PlayerM.CurPlayer.level < 5 && skill.GetLevel() < skill.GetPropsMaxPoints());
		// Next-level lines show only from level 1 up to one level below max.
		this.labelNext.gameObject.SetActive(skill.GetLevel() > 0 && skill.GetLevel() < skill.GetPropsMaxPoints());
		this.labelNextTitle.gameObject.SetActive(skill.GetLevel() > 0 && skill.GetLevel() < skill.GetPropsMaxPoints());
		this.buttonUpgrade.SetContents(skill, this.popup);
	}
}
