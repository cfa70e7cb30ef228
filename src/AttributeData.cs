using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AttributeData
{
	/// <summary>
	/// One row per E.Attribs, slot index equals the attribute's value. Attributes without a row
	/// of their own below get a plain one, hidden from the attribute list.
	/// </summary>
	public AttributeDef[] attributeData = new AttributeDef[(int)E.Attribs.None + 1];
	/// <summary>
	/// The rows ordered by name, as the attribute list shows them.
	/// </summary>
	public List<AttributeDef> sortedAttribs;

	public AttributeData()
	{
		for (int i = 0; i < attributeData.Length; i++)
		{
			E.Attribs attrib = (E.Attribs)i;
			attributeData[i] = new AttributeDef(attrib, attrib.ToString(), string.Empty, false);
		}

		// The clamped rows are shown on the character screen: values from valueClamp[0] to
		// valueClamp[1] read as displayClamp[0] to displayClamp[1].
		Add(new AttributeDef(E.Attribs.MaxHP, "Max HP", "The most stamina you can have."));
		Add(new AttributeDef(E.Attribs.Damage, "Damage", "Damage of each weapon hit."));
		// AtkRate is the delay between swings in seconds, shown in tenths.
		Add(new AttributeDef(E.Attribs.AtkRate, "Attack Delay", "Time between swings.", true, new float[] {0, 3}, new int[] {0, 30}, true));
		Add(new AttributeDef(E.Attribs.Range, "Range", "Reach of your weapon.", true, new float[] {0, 10}, new int[] {0, 100}));
		Add(new AttributeDef(E.Attribs.MoveSpeedMax, "Speed", "How fast you run.", true, new float[] {0, 20}, new int[] {0, 20}));
		// Defense is the fraction of damage taken away, at most 0.9.
		Add(new AttributeDef(E.Attribs.Defense, "Defense", "Takes away part of the damage you take.", true, new float[] {0, 0.9f}, new int[] {0, 90}));
		Add(new AttributeDef(E.Attribs.Dodge, "Dodge", "Chance to dodge a hit.", true, new float[] {0, 100}, new int[] {0, 100}));
		Add(new AttributeDef(E.Attribs.CritChance, "Critical Chance", "Chance of a critical hit.", true, new float[] {0, 100}, new int[] {0, 100}));
		Add(new AttributeDef(E.Attribs.ResistAilment, "Resist Ailments", "Chance to resist poison, goo and other ailments.", true, new float[] {0, 100}, new int[] {0, 100}));
		Add(new AttributeDef(E.Attribs.CritDamage, "Critical Damage", "Damage of a critical hit, in percent.", true, null, null, false, 100));
		Add(new AttributeDef(E.Attribs.Luck, "Luck", "Better rolls for critical hits, dodges and double casts."));
		Add(new AttributeDef(E.Attribs.HPRegen, "HP Regen", "Stamina regained over time."));
		Add(new AttributeDef(E.Attribs.MaxMana, "Max Mana", "The most mana you can have."));
		Add(new AttributeDef(E.Attribs.ManaRegen, "Mana Regen", "Mana regained over time."));
		Add(new AttributeDef(E.Attribs.Int, "Int", "Stronger and longer spells."));
		Add(new AttributeDef(E.Attribs.ResistPoison, "Resist Poison", "Chance to resist poison."));
		// Fractions shown in percent.
		Add(new AttributeDef(E.Attribs.ManaCost, "Mana Cost", "Change to the mana cost of spells, in percent.", true, null, null, true, 100));
		Add(new AttributeDef(E.Attribs.SpellCooldown, "Spell Cooldown", "Change to spell cooldowns, in percent.", true, null, null, true, 100));
		Add(new AttributeDef(E.Attribs.FireDamage, "Fire Damage", "Extra fire damage, in percent.", true, null, null, false, 100));
		Add(new AttributeDef(E.Attribs.PetActionRate, "Pet Speed", "Your pet acts sooner, in percent.", true, null, null, false, 100));

		sortedAttribs = attributeData.OrderBy(a => a.name).ToList();
	}

	private void Add(AttributeDef def)
	{
		attributeData[(int)def.attrib] = def;
	}
}
