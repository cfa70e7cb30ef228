using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SkillData
{
	/// <summary>
	/// Slot index equals the skill id. Each point adds the skill's value to its attribute;
	/// skillsReq names skills that must be maxed first.
	/// </summary>
	public SkillDef[] skillData = new SkillDef[8];
	/// <summary>
	/// The skills in the order the skill screen lists them: by required level, then id.
	/// </summary>
	public List<SkillDef> sortedList;

	public SkillData()
	{
		// "[value]" in desc becomes the current total, in nextDesc the gain of the next point.
		skillData[0] = NewSkill(0, "Vitality", "Max HP +[value].", 5, 1, 3, E.Attribs.MaxHP);
		skillData[1] = NewSkill(1, "Strength", "Damage +[value].", 5, 1, 1, E.Attribs.Damage);
		skillData[2] = NewSkill(2, "Wisdom", "Max mana +[value].", 5, 1, 2, E.Attribs.MaxMana);
		// Attack rate is a delay, so the value is negative: each point swings faster.
		skillData[3] = NewSkill(3, "Swiftness", "Attack delay -[value].", 5, 3, -0.03f, E.Attribs.AtkRate);
		skillData[3].skillsReq = new int[] {1};
		skillData[4] = NewSkill(4, "Toughness", "Defense +[value].", 5, 3, 0.02f, E.Attribs.Defense);
		skillData[4].skillsReq = new int[] {0};
		skillData[5] = NewSkill(5, "Focus", "Int +[value].", 5, 3, 2, E.Attribs.Int);
		skillData[5].skillsReq = new int[] {2};
		skillData[6] = NewSkill(6, "Fortune", "Luck +[value].", 5, 5, 2, E.Attribs.Luck);
		skillData[7] = NewSkill(7, "Precision", "Critical chance +[value].", 5, 6, 2, E.Attribs.CritChance);
		skillData[7].skillsReq = new int[] {3};

		sortedList = skillData.OrderBy(s => s.reqLevel).ThenBy(s => s.id).ToList();
	}

	private static SkillDef NewSkill(int id, string name, string desc, int maxPoints, int reqLevel, float value, E.Attribs attrib)
	{
		SkillDef skill = new SkillDef();
		skill.id = id;
		skill.name = name;
		skill.desc = desc;
		skill.nextDesc = "[value] per point.";
		skill.SetProps(0, maxPoints, reqLevel, value, attrib);
		return skill;
	}
}
