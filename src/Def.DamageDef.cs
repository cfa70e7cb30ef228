/*
 * Describes one hit's damage, damage type, effect chances and values, and projectile settings,
 * with lookups that return 0 for missing effects.
 */
using UnityEngine;

public class DamageDef{
	
	public BattleObject source;
	public float damage;
	public int damType;
	public float[] effects;
	public float[] effectValues;
	public bool isProjectile;
	public float projSpeed;
	public string altProjPrefab;
	public ProjectileDef projDef;
	public float destroyTime;
    public bool showDmgNumbers;
    public float damageGrowth;
    public int spawnLevel;
	
	public DamageDef(BattleObject src = null, float dam = 1, int type = -1, float[] hitEffects = null, bool isProj = false, float projSpd = 4, float[] effectAmounts = null, string altPrefab = "", ProjectileDef _projDef = null)
	{
		source = src;
		damage = dam;
		damType = type;
		effects = hitEffects;
		effectValues = effectAmounts;
		isProjectile = isProj;
		projSpeed = projSpd;
		altProjPrefab = altPrefab;
		projDef = _projDef;
        damageGrowth = 1;
        spawnLevel = 1;
	}

	/// <summary>
	/// A copy of its own, for a definition copied per spawned enemy.
	/// </summary>
	public DamageDef Copy()
	{
		// MemberwiseClone is shallow: numbers and flags are copied, but source, projDef and the
		// effects arrays stay shared with the original.
		return (DamageDef)MemberwiseClone();
	}


	public float GetEffectChance(E.DamageAbilities ability)
	{
		int num = (int)ability;
		// Returns 0 when effects is null or the enum value falls outside the array, so ability 3
		// with a two-entry array gives 0 rather than an exception.
		return effects != null && num >= 0 && num < effects.Length ? effects[num] : 0;
	}
	
	public float GetEffectValue(E.DamageAbilities ability)
	{
		int num = (int)ability;
		return effectValues != null && num >= 0 && num < effectValues.Length ? effectValues[num] : 0;
	}
}
