using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SpellData
{
	/// <summary>
	/// Slot index equals the spell id, which names its prefab "Spell_id". value1 to value5 are read
	/// at the spell level (1 up to maxLevel, one more with the Spell Tome); slot 0 repeats level 1.
	/// costLevels[n] buys level n + 1.
	/// </summary>
	public SpellDef[] spellData = new SpellDef[18];
	/// <summary>
	/// The spells in id order, as the spell shop lists them.
	/// </summary>
	public List<SpellDef> allSpells;

	public SpellData()
	{
		// Barrier: value1 Defense, value2 seconds.
		spellData[0] = NewSpell(0, "Barrier", "Raises defense for a while.", 1, 300, 4, 10, E.SpellMaterials.Holy);
		spellData[0].value1 = Levels(0.1f, 0.05f);
		spellData[0].value2 = Levels(5, 1);
		// Magic Missile: value1 missiles, value2 damage each.
		spellData[1] = NewSpell(1, "Magic Missile", "Homing missiles hit random monsters.", 1, 250, 3, 3, E.SpellMaterials.None);
		spellData[1].value1 = Levels(2, 1);
		spellData[1].value2 = Levels(4, 2);
		// Recover: value1 seconds, value2 ResistAilment, value3 stamina healed.
		spellData[2] = NewSpell(2, "Recover", "Heals and cures ailments.", 2, 400, 5, 15, E.SpellMaterials.Holy);
		spellData[2].value1 = Levels(5, 1);
		spellData[2].value2 = Levels(20, 10);
		spellData[2].value3 = Levels(5, 3);
		// Fireball: value1 damage, value2 size, value3 burn damage, value4 burn seconds.
		spellData[3] = NewSpell(3, "Fireball", "A ball of fire that burns.", 2, 400, 4, 4, E.SpellMaterials.Fire);
		spellData[3].value1 = Levels(10, 5);
		spellData[3].value2 = Levels(1, 0.1f);
		spellData[3].value3 = Levels(1, 0.5f);
		spellData[3].value4 = Levels(3, 0.5f);
		// Haste: value1 seconds, value2 attack delay change, value3 top speed.
		spellData[4] = NewSpell(4, "Haste", "Attack and run faster.", 3, 500, 4, 12, E.SpellMaterials.None);
		spellData[4].value1 = Levels(5, 1);
		spellData[4].value2 = Levels(-0.1f, -0.02f);
		spellData[4].value3 = Levels(2, 0.5f);
		// Frost Nova: value1 damage, value2 seconds, value3 slow (a fraction of speed), value4
		// slow seconds.
		spellData[5] = NewSpell(5, "Frost Nova", "Freezing blast that slows monsters.", 4, 600, 5, 8, E.SpellMaterials.Ice);
		spellData[5].value1 = Levels(8, 4);
		spellData[5].value2 = Levels(1, 0);
		spellData[5].value3 = Levels(-0.3f, -0.05f);
		spellData[5].value4 = Levels(3, 0.5f);
		// Berserk: value1 seconds, value2 damage (fraction), value3 HP regen, value4 size.
		spellData[6] = NewSpell(6, "Berserk", "Grow big and hit harder.", 5, 700, 6, 20, E.SpellMaterials.Physical);
		spellData[6].value1 = Levels(5, 1);
		spellData[6].value2 = Levels(0.2f, 0.1f);
		spellData[6].value3 = Levels(0.5f, 0.25f);
		spellData[6].value4 = Levels(0.2f, 0.05f);
		// Blades: value1 seconds, value2 damage, value3 size.
		spellData[7] = NewSpell(7, "Blades", "Spinning blades around you.", 5, 700, 5, 12, E.SpellMaterials.Physical);
		spellData[7].value1 = Levels(5, 1);
		spellData[7].value2 = Levels(3, 1);
		spellData[7].value3 = Levels(1, 0.1f);
		// Holy Beam: value1 seconds, value2 damage, value3 width.
		spellData[8] = NewSpell(8, "Holy Beam", "A beam of holy light.", 6, 800, 6, 10, E.SpellMaterials.Holy);
		spellData[8].value1 = Levels(2, 0.5f);
		spellData[8].value2 = Levels(6, 3);
		spellData[8].value3 = Levels(1, 0.2f);
		// Lightning: value1 seconds, value2 damage, value3 seconds between strikes.
		spellData[9] = NewSpell(9, "Lightning", "Bolts strike at random.", 7, 900, 6, 12, E.SpellMaterials.Lightning);
		spellData[9].value1 = Levels(4, 1);
		spellData[9].value2 = Levels(8, 4);
		spellData[9].value3 = Levels(0.8f, -0.1f);
		// Enchant: value1 damage, value2 seconds of magic weapon hits.
		spellData[10] = NewSpell(10, "Enchant", "Your weapon deals magic damage.", 7, 900, 5, 15, E.SpellMaterials.None);
		spellData[10].value1 = Levels(3, 1);
		spellData[10].value2 = Levels(8, 2);
		// Acid Rain: value1 damage, value2 mega chance, value3 clouds, value4 seconds.
		spellData[11] = NewSpell(11, "Acid Rain", "Clouds rain acid on monsters.", 8, 1000, 6, 15, E.SpellMaterials.None);
		spellData[11].value1 = Levels(2, 1);
		spellData[11].value2 = Levels(10, 5);
		spellData[11].value3 = Levels(2, 0.5f);
		spellData[11].value4 = Levels(4, 1);
		// Ghost Knight: value1 damage, value2 seconds, value3 special chance, value4 lifetime.
		spellData[12] = NewSpell(12, "Ghost Knight", "Summons a knight to fight for you.", 9, 60, 8, 25, E.SpellMaterials.None);
		spellData[12].costType = (int)E.CurrencyTypes.EpicCoins;
		spellData[12].value1 = Levels(10, 5);
		spellData[12].value2 = Levels(8, 2);
		spellData[12].value3 = Levels(10, 5);
		spellData[12].value4 = Levels(8, 2);
		// Lightning Ball: value1 monsters zapped, value2 balls (and seconds), value3 damage,
		// value4 mega chance.
		spellData[13] = NewSpell(13, "Lightning Ball", "Balls that zap nearby monsters.", 10, 1200, 6, 12, E.SpellMaterials.Lightning);
		spellData[13].value1 = Levels(2, 1);
		spellData[13].value2 = Levels(1, 0.5f);
		spellData[13].value3 = Levels(8, 4);
		spellData[13].value4 = Levels(10, 5);
		// Ninjitsu: value1 crit chance, value2 dodge (and seconds), value3 ninja stars, value4
		// buff seconds.
		spellData[14] = NewSpell(14, "Ninjitsu", "Crit, dodge and throw stars.", 11, 1300, 6, 20, E.SpellMaterials.Physical);
		spellData[14].value1 = Levels(10, 5);
		spellData[14].value2 = Levels(10, 5);
		spellData[14].value3 = Levels(3, 1);
		spellData[14].value4 = Levels(6, 1);
		// Chakra: value2 seconds.
		spellData[15] = NewSpell(15, "Chakra", "Focus your inner power.", 12, 1400, 5, 20, E.SpellMaterials.Holy);
		spellData[15].value1 = Levels(5, 2);
		spellData[15].value2 = Levels(5, 1);
		// Tornado: value1 damage, value2 seconds, value3 size, value4 debris, value5 big chance.
		spellData[16] = NewSpell(16, "Tornado", "A tornado tears through monsters.", 12, 80, 8, 20, E.SpellMaterials.None);
		spellData[16].costType = (int)E.CurrencyTypes.EpicCoins;
		spellData[16].value1 = Levels(2, 1);
		spellData[16].value2 = Levels(4, 1);
		spellData[16].value3 = Levels(1, 0.1f);
		spellData[16].value4 = Levels(3, 1);
		spellData[16].value5 = Levels(10, 5);
		// Hydra: value1 damage, value2 hydras (and seconds), value3 seconds between attacks,
		// value4 lifetime, value5 contact damage. Behind special unlock 1.
		spellData[17] = NewSpell(17, "Hydra", "Summons fire-breathing hydras.", 1, 1500, 8, 25, E.SpellMaterials.Fire);
		spellData[17].specialUnlockID = 1;
		spellData[17].value1 = Levels(5, 2);
		spellData[17].value2 = Levels(1, 0.5f);
		spellData[17].value3 = Levels(2, -0.2f);
		spellData[17].value4 = Levels(8, 2);
		spellData[17].value5 = Levels(3, 1);

		allSpells = spellData.ToList();
	}

	/// <summary>
	/// costLevels grow from the first level's price; six levels cover maxLevel 5 plus the Spell
	/// Tome's extra level.
	/// </summary>
	private static SpellDef NewSpell(int id, string name, string desc, int reqLevel, int cost, int magicCost, float cooldown, E.SpellMaterials material)
	{
		SpellDef spell = new SpellDef();
		spell.id = id;
		spell.name = name;
		spell.desc = desc;
		spell.nextText = "Stronger at the next level.";
		spell.reqLevel = reqLevel;
		spell.cost = cost;
		spell.costLevels = new int[] {cost, cost * 2, cost * 3, cost * 5, cost * 8, cost * 12};
		spell.magicCost = magicCost;
		spell.cooldown = cooldown;
		spell.material = material;
		return spell;
	}

	/// <summary>
	/// A value per spell level: level 1 is first, each level after adds step; slot 0 repeats
	/// level 1.
	/// </summary>
	private static float[] Levels(float first, float step)
	{
		float[] values = new float[7];
		values[0] = first;
		for (int i = 1; i < values.Length; i++)
		{
			values[i] = first + step * (i - 1);
		}
		return values;
	}
}
