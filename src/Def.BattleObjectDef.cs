/*
 * Defines an enemy or other spawnable battle object, keeping most values in positional arrays. The
 * general array holds the boxed id, name, spawn type, prefab path and bestiary flag, while
 * conditions, attribs, growthRates, abilities and loot hold fixed-slot values. Set methods write
 * these slots, and the getters and properties read them back by the same indices, so SetGeneral
 * must run before GetID, GetName, GetSpawnType or GetShowInBeastiary, because unboxing an empty
 * slot throws. GetPrefab resolves the prefab path and falls back to a shared placeholder, and
 * CopyDef makes copies.
 */
using UnityEngine;


public class BattleObjectDef{

    //General
	public object[] general;
	public float moveSpeedVariance;
	public float rotateSpeed;
	public int weakness;
	public bool[] conditions;
	public float[] attribs;
	public float[] growthRates;	
	public float[] abilities;
	public float[] loot;
	public int[] bonusLootDropIDs;
	public int[] bonusLootDropChances;
	public int[] spawnOnDeathIDs;
	public int[] spawnOnDeathChances;
	public int spawnOnDeathAmount;
	public int[] appearsIn;
	
	public int[] deathSprites;
	public int[] deathFX;
	public E.Colors deathColor;
	public bool hasDeathSprite;
	public int rarity;
	
	//movement
	public MovementDef[] movement;

    //epic coin
    public int epicCoins;
    public int[] lootTableIds;

    //collectables
    public CollectItemDef[] collectItems;
    public int[] collectItemChances;
    public int collectItemTimes;


    //damages
    public DamageDef damData;
    public DamageDef projDamData;
    public string projPrefab;

    /// sound
    public E.SoundList soundDeath;

    /// <summary>
    /// The placeholder prefab is shared by all definitions; it is loaded on first need and cached
    /// for later calls.
    /// </summary>
    private static BattleObject enemyPH;

    private static BattleObject GetEnemyPHPrefab()
    {
        // If the load returns null, the field stays null and the load is tried again on the next
        // call.
        if(enemyPH == null)
        {
            enemyPH = Resources.Load<BattleObject>("Prefabs/Enemy/Enemy_PH");
        }

        return enemyPH;
    }

	public BattleObjectDef()
	{
		// The five slots match SetGeneral's parameters and stay null until SetGeneral runs.
		general = new object[5];
		moveSpeedVariance = .2f;
		rotateSpeed = 150;
		weakness = -1;
		conditions = new bool[4];
		attribs = new float[6];
		// These are the defaults for the six growth slots, in the same order as attribs, and
		// SetGrowthRates overwrites only the first three.
		growthRates = new float[6]{1,1,-1,0,0, 0};
		abilities = new float[9];
		loot = new float[3];
		bonusLootDropIDs = new int[0];
		bonusLootDropChances = new int[0];
		spawnOnDeathIDs = new int[1]{-1};
		spawnOnDeathChances = new int[1]{1};
		spawnOnDeathAmount = 0;
		appearsIn = new int[0];
		
		deathSprites = new int[3]{2,3,4};
		deathFX = new int[2]{0,1};
		deathColor = E.Colors.HealGreen;
		hasDeathSprite = false;
		rarity = 0;
		
		// Starts with one MovementDef, so movement is not an empty array by default.
		movement = new MovementDef[1]{new MovementDef(new Vector3[]{new Vector3(0,0,0)}, new float[1], new float[1]{1}, new bool[1], -1)};
        damData = new DamageDef();
        projDamData = new DamageDef();

        soundDeath = E.SoundList.EnemyDeath;
        projPrefab = "";
	}
	

	
	/// <summary>
	/// Only HP, damage and attack-rate growth are set here; range, speed and slow-down growth keep
	/// their values and are changed through the Growth properties.
	/// </summary>
	public void SetGrowthRates(float hpGrowth, float damageGrowth, float attackRateGrowth)
	{
		growthRates[0] = hpGrowth;
		growthRates[1] = damageGrowth;
		growthRates[2] = attackRateGrowth;
	}
	
	/// <summary>
	/// Every parameter has a default, so SetGeneral() with no arguments still fills all five slots
	/// and makes the unboxing getters usable.
	/// </summary>
	public void SetGeneral(int id = -1, string name = "Name", E.SpawnTypes type = E.SpawnTypes.Enemy, string prefab = "", bool showInBeastiary = true)
	{
		general[0] = id;
		general[1] = name;
		general[2] = type;
		// The prefab name is stored with the Prefabs/Enemy/ folder in front, so prefab "Bat"
		// becomes "Prefabs/Enemy/Bat", and an empty name gives just the folder path.
		general[3] = "Prefabs/Enemy/" + prefab;
		general[4] = showInBeastiary;
	}
	
	public void SetConditions(bool stopsPlayer, bool forceCenterSpawn, bool isBoss, bool isStationary)
	{
		conditions[0] = stopsPlayer;
		conditions[1] = forceCenterSpawn;
		conditions[2] = isBoss;
		conditions[3] = isStationary;
	}
	
	public void SetAttribs(float hp = 10, float damage = 0, float attackRate = 0, float range = 0, float speed = 2, float slowDown = 0)
	{	
		attribs[0] = hp;			//HP
		attribs[1] = damage;		//Damage
		attribs[2] = attackRate;	//AttackRate
		attribs[3] = range;			//Range
		attribs[4] = speed;			//Speed
		attribs[5] = slowDown;		//SlowDownRate
	}
	
	public void SetAbilities(float def = 0, float mdef = 0, float mburn = 0, float poison = 0, float stun = 0, float blind = 0, float steal = 0, float dodge = 0, float slow = 0)
	{	
		abilities[0] = def;		//Defense
		abilities[1] = mdef;	//MDefense
		abilities[2] = mburn;	//MBurn
		abilities[3] = poison;	//Poison
		abilities[4] = stun;	//Stun
		abilities[5] = blind;	//Blind
		abilities[6] = steal;	//Steal
		abilities[7] = dodge;	//Dodge
		abilities[8] = slow;	//Slow
	}
	
	public void SetLoot(float xp = 0, float gold = 0, float stamina = 0)
	{
		loot[0] = xp;
		loot[1] = gold;
		loot[2] = stamina;
	}
	
	public int GetID()
	{
		return (int)general[0];
	}
	public string GetName()
	{
		return (string)general[1];
	}
	public E.SpawnTypes GetSpawnType()
	{
		return (E.SpawnTypes)general[2];
	}
	public string GetPrefabName()
	{
		return (string)general[3];
	}
	
	public BattleObject GetPrefab()
	{
		// A null from the lookup falls back to the placeholder, so callers get a prefab whenever
		// the placeholder exists in Resources.
		BattleObject b = GameResources.GetBattleObjectPrefab(GetPrefabName());
        if (b == null)
        {
            b = GetEnemyPHPrefab();
        }

		
		return b;
	}
	public bool GetShowInBeastiary()
	{
		return (bool)general[4];
	}
	
	public bool StopsPlayer()
	{
		return conditions[0];
	}
	public bool IsCenterSpawn()
	{
		return conditions[1];
	}
	public bool IsBoss()
	{
		return conditions[2];
	}
	public bool IsStationary()
	{
		return conditions[3];
	}
	
	/// <summary>
	/// The Attrib properties map to attribs slots 0 to 5 in the order SetAttribs writes them, so a
	/// property set and a later SetAttribs call overwrite each other.
	/// </summary>
	public float AttribHP
	{
		get{
			return attribs[0];
		}
		set{
			attribs[0] = value;
		}
	}
	public float AttribDamage
	{
		get{
			return attribs[1];
		}
		set{
			attribs[1] = value;
		}
	}
	public float AttribAttackRate
	{
		get{
			return attribs[2];
		}
		set{
			attribs[2] = value;
		}
	}
	public float AttribRange
	{
		get{
			return attribs[3];
		}
		set{
			attribs[3] = value;
		}
	}
	public float AttribSpeed
	{
		get{
			return attribs[4];
		}
		set{
			attribs[4] = value;
		}
	}
	public float AttribSlowDownRate
    {
		get{
			return attribs[5];
		}
		set{
			attribs[5] = value;
		}
	}
	/// <summary>
	/// The Growth properties use growthRates slots 0 to 5, mirroring the Attrib properties one for
	/// one.
	/// </summary>
	public float GrowthHP
	{
		get{
			return growthRates[0];
		}
		set{
			growthRates[0] = value;
		}
	}
	public float GrowthDamage
	{
		get{
			return growthRates[1];
		}
		set{
			growthRates[1] = value;
		}
	}
	public float GrowthAttackRate
	{
		get{
			return growthRates[2];
		}
		set{
			growthRates[2] = value;
		}
	}
	public float GrowthRange
	{
		get{
			return growthRates[3];
		}
		set{
			growthRates[3] = value;
		}
	}
	public float GrowthSpeed
	{
		get{
			return growthRates[4];
		}
		set{
			growthRates[4] = value;
		}
	}

	public float GrowthSlowDownRate
    {
		get{
			return growthRates[5];
		}
		set{
			growthRates[5] = value;
		}
	}
	
	/// <summary>
	/// The ability getters read the nine abilities slots in the order SetAbilities writes them.
	/// </summary>
	public float GetAbilityDef()
	{
		return abilities[0];
	}
	public float GetAbilityMDef()
	{
		return abilities[1];
	}
	public float GetAbilityMBurn()
	{
		return abilities[2];
	}
	public float GetAbilityPoison()
	{
		return abilities[3];
	}
	public float GetAbilityStun()
	{
		return abilities[4];
	}
	public float GetAbilityBlind()
	{
		return abilities[5];
	}
	public float GetAbilitySteal()
	{
		return abilities[6];
	}
	public float GetAbilityDodge()
	{
		return abilities[7];
	}
	public float GetAbilitySlow()
	{
		return abilities[8];
	}
	
	public int GetLootXP()
	{
		// Mathf.RoundToInt rounds halves to the even number, so 2.5 XP gives 2 and 3.5 gives 4.
		return Mathf.RoundToInt(loot[0]);
	}
	public int GetLootGold()
	{
		return Mathf.RoundToInt(loot[1]);
	}
	public float GetLootStamina()
	{
		// Stamina loot is returned unrounded.
		return loot[2];
	}

    public DamageDef GetDamData()
    {
        return damData;
    }
    public DamageDef GetProjDamData()
    {
        return projDamData;
    }

    public int GetCollectCount()
    {
        // The ID in general[0] indexes the current player's spawnItemCounts, so it must be a valid
        // index into that array.
        return Game.PlayerM.CurPlayer.spawnItemCounts[(int)general[0]];
    }

    /// <summary>
    /// Requires damData and projDamData to be non-null, since Copy is called on both; the new
    /// object's own fresh DamageDef values are replaced by these copies.
    /// </summary>
    public static BattleObjectDef CopyDef(BattleObjectDef _copySource)
    {
        // Only attribs and the damage data are copied; every other array and object is shared with
        // the source, so changing them through the copy changes the source as well.
        return new BattleObjectDef() { general = _copySource.general, moveSpeedVariance = _copySource.moveSpeedVariance, rotateSpeed = _copySource.rotateSpeed, weakness = _copySource.weakness, conditions = _copySource.conditions, attribs = Utils.GetArrayCopy(_copySource.attribs), abilities = _copySource.abilities, loot = _copySource.loot, bonusLootDropIDs = _copySource.bonusLootDropIDs, bonusLootDropChances = _copySource.bonusLootDropChances, spawnOnDeathIDs = _copySource.spawnOnDeathIDs, spawnOnDeathChances = _copySource.spawnOnDeathChances, spawnOnDeathAmount = _copySource.spawnOnDeathAmount, appearsIn = _copySource.appearsIn, deathSprites = _copySource.deathSprites, deathFX = _copySource.deathFX, deathColor = _copySource.deathColor, hasDeathSprite = _copySource.hasDeathSprite, rarity = _copySource.rarity, movement = _copySource.movement, epicCoins = _copySource.epicCoins, growthRates = _copySource.growthRates, damData = _copySource.damData.Copy(), projDamData = _copySource.projDamData.Copy(), projPrefab = _copySource.projPrefab, collectItems = _copySource.collectItems, collectItemChances = _copySource.collectItemChances, collectItemTimes = _copySource.collectItemTimes, soundDeath = _copySource.soundDeath, lootTableIds = _copySource.lootTableIds };
    }
}
