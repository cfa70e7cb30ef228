using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// This is used with the designer
/// contains all the values for a season
/// </summary>
[Serializable]
public class DailyDungeonEditorLevelSet
{
	public string levelSetDescription;	//displays season name in editor
	public E.Months month;				//not sure this is used
	public int day = 1;
	public int year = 2016;
	public int levels = 5;				//number of levels
	public int waves = 7;				//number of waves per level
	public int baseDistance = 5;		//first level distance
	public float spawnRateModifier = 0.03f;	//spawn rate increase per wave
	public float distanceModifier = 0.2f;	//distance increased per wave
	public float goldMultiple = 1f;			//gold multiple
	public float xpMultiple = 1f;			//xp multiple
	public float enemyDamageMultiple = 1f;	//enemy damage modifier
	public float enemyHPMultiple = 1f;		//enemy hp modifier
    public int minLevel;                 // min enemy level
    public int maxLevel;                 // max player level
    public int enemyLevelModifier = 1;      // How many more sub levels past the max level will an enemy be allowed to grow to
	public float levelSetDifficultyModifier = 2.0f; // if we are going through muliple level sets, wour level sets can context switch with deltas of wave/level difficulty 
	public int currLevelSet = 1;
	/// <summary>
	/// According to this field's comment, 3 spawns lead to 6-8 enemies per wave.
	/// </summary>
	public int baseSpawnRate = 3;       //Number of spawns per wave (3 would mean 6-8 enemies/wave)

	/// <summary>
	/// A nested List is not serialized by Unity, so this field depends on a different serializer to
	/// persist.
	/// </summary>
	public List<List<WaveEditor>> waveStats;
	public List<int> levelNumber;
	public List<bool> levelEnabled;
	public List<bool> wavesEnabled;
    public List<E.LevelEnviro> LevelEnviros;
    public List<bool> levelEnviroEffectsEnabled;
    public List<EnviroEffectSettings> levelEnviroEffects;
    public ModeRules[] gameModeRules;

    public DailyDungeonEditorLevelSet()
	{
	}
}

[Serializable] 
public class WaveStatEditor
{
	public E.WaveType type;
	public E.Boss bossType;
	public E.Enemies enemyType;
	public E.StaticEnemies staticType;
    public E.Misc miscType;
    public int minLevel = 1;
    public int maxLevel = 1;
    public int spawnChance;     // Read by EnemyWave as the entry's spawn weight (static entries too)
    public int spawnCount;      // Read by EnemyWave as the entry's spawn count; 0 counts as 1

    public WaveStatEditor()
	{
        minLevel = 1;
        maxLevel = 1;
        type = E.WaveType.None;
		bossType = E.Boss.None;
		enemyType = E.Enemies.None;
		staticType = E.StaticEnemies.None;
		miscType = E.Misc.None;
    }
}

/// <summary>
/// used in stps as Select One enemy to show timer (boss battle)
/// </summary>
[Serializable]
public class WaveEditor
{
	public int levelNumber;
	public float distance;
	public float spawnRate;
    public List<WaveStatEditor> waveStats;
    public List<WaveStatEditor> staticStats;

    /// <summary>
    /// A new wave starts with one empty wave entry and two Bush static enemies, so the editor
    /// always has rows to edit.
    /// </summary>
    public WaveEditor()
	{
		waveStats = new List<WaveStatEditor>();
		staticStats = new List<WaveStatEditor>();
		waveStats.Add(new WaveStatEditor());
		staticStats.Add(new WaveStatEditor());
		staticStats[0].type = E.WaveType.StaticEnemy;
		staticStats[0].staticType = E.StaticEnemies.Bush;
        staticStats.Add(new WaveStatEditor());
        staticStats[1].type = E.WaveType.StaticEnemy;
        staticStats[1].staticType = E.StaticEnemies.Bush;
    }

    public void AddStatic()
	{
		WaveStatEditor wse = new WaveStatEditor();
		wse.type = E.WaveType.StaticEnemy;
		wse.staticType = E.StaticEnemies.Bush;
		staticStats.Add(wse);
	}

	public void RemoveStatic()
	{
		// Removal on an empty list does nothing instead of throwing.
		if (staticStats.Count == 0)
		{ return; }
		staticStats.RemoveAt(staticStats.Count - 1);
    }

	public void AddWave()
	{
		waveStats.Add(new WaveStatEditor());
	}

	public void RemoveWave()
	{
		if (waveStats.Count == 0)
		{ return; }
		waveStats.RemoveAt(waveStats.Count - 1);
	}
}

[Serializable]
public enum EnviroEffectType
{
    None,
    Dehydrate,      // common dehydrate increase per second       
    Spore,          // binary on/off effect. Heavy effect
    Freeze,         // Same as dehydrate, just a different events and message.
}

/// <summary>
/// A plain float struct stands in for Unity's Color so that it can be XML-serialized. Each
/// component is expected to be in the 0-1 range.
/// </summary>
[Serializable]
[System.Xml.Serialization.XmlType]
public struct MyColor
{
    public float r;
    public float g;
    public float b;
    public float a;

    public MyColor(float _r, float _g, float _b, float _a)
    {
        r = _r;
        g = _g;
        b = _b;
        a = _a;
    }

    public Color ToColor()
    {
        return new Color(r, g, b, a);
    }

    public void FromColor(Color col)
    {
        r = col.r;
        g = col.g;
        b = col.b;
        a = col.a;
    }
}

[Serializable]
public class EnviroEffectSettings
{
    public bool useEnviroEffect;
    public EnviroEffectType type;
    /// <summary>
    /// incrementSpeed is the number of seconds between increments, and each increment adds the
    /// increment value.
    /// </summary>
    [Tooltip("Time In Seconds For Increment")]
    public float incrementSpeed = 1;
    public float increment = 0.5f;
    /// <summary>
    /// A percentage, so 5 means a 5% chance.
    /// </summary>
    [Tooltip("% Chance to spawn the prefab like the Sandstorm Etc..")]
    public float prefabSpawnChance = 5;
    public MyColor hudColorStart = new MyColor(0, 0, 1, 1);
    public MyColor hudColorEnd = new MyColor(0, 0, 1, 1);
    public float damageAtMax = 10;      // damage effect at max level
}
