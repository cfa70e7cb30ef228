using UnityEngine;

public class StatusEffectData
{
	/// <summary>
	/// Effects on monsters, slot index equals the effect id: 0 frost, 1 burn, 2 chill, 3 poison.
	/// Each changes the monster's status slot (E.StatusEffects) by the matching value while it
	/// lasts; a nonzero DoT slot makes the monster take poison ticks.
	/// </summary>
	public StatusEffectDef[] creatureEffectData = new StatusEffectDef[4];
	/// <summary>
	/// Effects on the player, slot index equals the effect id. Each adds its values to its attribs
	/// while it lasts. 7 is the daily dungeon's EnvironDamageUp rule (DailyDungeonDef passes the
	/// rule number as the id); 8 and 9 are E.PlayerStatusEffects.
	/// </summary>
	public StatusEffectDef[] playerEffectData = new StatusEffectDef[10];

	public StatusEffectData()
	{
		// Slow values are a fraction of the monster's current speed.
		creatureEffectData[0] = NewCreatureEffect(0, "Frost", "Frozen and slowed.", 3, E.StatusEffects.Slow, -0.5f, true);
		creatureEffectData[1] = NewCreatureEffect(1, "Burn", "Takes damage over time.", 3, E.StatusEffects.DoT, 1, false);
		creatureEffectData[2] = NewCreatureEffect(2, "Chill", "Slowed.", 3, E.StatusEffects.Slow, -0.25f, true);
		creatureEffectData[3] = NewCreatureEffect(3, "Poison", "Takes damage over time.", 5, E.StatusEffects.DoT, 1, false);

		playerEffectData[0] = NewPlayerEffect(0, "Slow", "You move slower.", 5, true, new E.Attribs[] {E.Attribs.Slow}, new float[] {3});
		playerEffectData[1] = NewPlayerEffect(1, "Weak", "You deal less damage.", 5, true, new E.Attribs[] {E.Attribs.Damage}, new float[] {-2});
		playerEffectData[2] = NewPlayerEffect(2, "Fragile", "You block less damage.", 5, true, new E.Attribs[] {E.Attribs.Defense}, new float[] {-0.1f});
		playerEffectData[3] = NewPlayerEffect(3, "Haste", "You run faster.", 5, false, new E.Attribs[] {E.Attribs.MoveSpeedMax}, new float[] {2});
		playerEffectData[4] = NewPlayerEffect(4, "Strength", "You deal more damage.", 5, false, new E.Attribs[] {E.Attribs.Damage}, new float[] {2});
		playerEffectData[5] = NewPlayerEffect(5, "Shield", "You block more damage.", 5, false, new E.Attribs[] {E.Attribs.Defense}, new float[] {0.1f});
		playerEffectData[6] = NewPlayerEffect(6, "Regen", "You heal over time.", 5, false, new E.Attribs[] {E.Attribs.HPRegen}, new float[] {1});
		// EnvironmentDamage keeps its state in values: [0] damage per tick, [1] time since the
		// last tick, [2] seconds to the next. It lasts until the dungeon removes it, and being a
		// rule it is neither resisted nor cured.
		playerEffectData[7] = NewPlayerEffect(7, "Harsh Climate", "The climate hurts you now and then.", 5, false,
											  new E.Attribs[] {E.Attribs.EnvironmentDamage}, new float[] {1, 0, 3});
		playerEffectData[7].permanent = true;
		// Poison and goo only mark the player (PlayerManager deals the poison ticks), so the
		// attribute values are 0.
		playerEffectData[8] = NewPlayerEffect(8, "Poison", "You are poisoned.", 5, true, new E.Attribs[] {E.Attribs.Poison}, new float[] {0});
		playerEffectData[9] = NewPlayerEffect(9, "Goo", "You are covered in goo.", 5, true, new E.Attribs[] {E.Attribs.Gooed}, new float[] {0});
	}

	private static StatusEffectDef NewCreatureEffect(int id, string name, string desc, float duration, E.StatusEffects effect, float value, bool isPercent)
	{
		StatusEffectDef def = NewPlayerEffect(id, name, desc, duration, true, null, new float[] {value});
		def.isPercent = isPercent;
		def.effects = new E.StatusEffects[] {effect};
		return def;
	}

	private static StatusEffectDef NewPlayerEffect(int id, string name, string desc, float duration, bool isNegative, E.Attribs[] attribs, float[] values)
	{
		StatusEffectDef def = new StatusEffectDef();
		def.id = id;
		def.name = name;
		def.desc = desc;
		def.duration = duration;
		def.timeRemaining = duration;
		def.isNegative = isNegative;
		def.attribs = attribs;
		def.values = values;
		return def;
	}
}
