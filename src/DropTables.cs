/*
 * Defines XML-serialized loot tables, each with weighted items and rules that filter where the
 * table applies. DropTables addresses tables by list index. TableRoll draws from chances, which
 * CalculateTotals or LoadAllChanceArrays fill from item weights; after items change, chances must
 * be rebuilt or rolls use stale weights. TablesRoll rolls once per table and drops results of type
 * None. The Add and Remove helpers grow and trim tables, rules and items.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

// Item definition structure for loot tables
[XmlType]
public class Item
{
  [XmlAttribute("Type")] public E.UseItemTypes type;
  public MyColor color;
  [XmlAttribute("Weight")] public int itemWeight;
  [XmlAttribute("Perc")] public float itemPercent;
  [XmlIgnore] [NonSerialized] public int rolledAmount = 0;
}

// Loot table rule definition structure
[XmlType]
public class LootTableRule
{
  [XmlAttribute] public LootTableRuleType type;
  [XmlArray, XmlArrayItem] public List<float> values;
  [XmlIgnore] [NonSerialized] public bool foldOut = false;

  public LootTableRule()
  {
    values = new List<float>();
  }

  public void AddValue()
  {
    values.Add(0f);
  }

  public void RemoveValue()
  {
    if (values.Count > 0)
    {
      values.RemoveAt(values.Count - 1);
    }
  }
}

// Loot table definition structure
[XmlType]
public class LootTable
{
  //Serializable
  [XmlAttribute] public int id;
  [XmlAttribute] public string name;
  [XmlAttribute] public TableType type;
  [XmlArray, XmlArrayItem] public List<LootTableRule> rules;
  [XmlArray, XmlArrayItem] public List<Item> items;

  //NonSerializable
  [XmlIgnore] [NonSerialized] public bool selected = false;
  [XmlIgnore] [NonSerialized] public int totalRange = 0;
  [XmlIgnore] [NonSerialized] public float totalPercent = 0f;
  [XmlIgnore] [NonSerialized] public int maxHeight = 0;
  [XmlArray, XmlArrayItem] public int[] chances = null;
  [XmlIgnore] [NonSerialized] public bool percentMode;

  public LootTable()
  {
    items = new List<Item>();
    rules = new List<LootTableRule>();
  }

  public Item TableRoll()
  {
		// The drawn index goes straight into items, so chances must have one entry per item.
		int itemIndex = TinyRand.Weights(chances);
    return items[itemIndex];
  }

  /// <summary>
  /// Returns false at the first rule that fails, so a table with no rules passes. Rule values are
  /// floats, and the int ids are converted to float for Contains.
  /// </summary>
  public bool DoesTablePass(BattleObjectDef battleObjDef, LevelDef levelDef)
  {
    bool toReturn = true;
    for (int i = 0; i < rules.Count; i++)
    {
      switch (rules[i].type)
      {
          case LootTableRuleType.OnlyEnviroIDs:
            if (!rules[i].values.Contains(levelDef.enviroPrefabIndex)) return false;
            break;
          case LootTableRuleType.OnlyLevelsSpecific:
            if (!rules[i].values.Contains(levelDef.id)) return false;
            break;
          case LootTableRuleType.OnlyLevelsHigher:
            toReturn = true;
            break;
          case LootTableRuleType.OnlyLevelsLower:
            toReturn = true;
            break;
          case LootTableRuleType.NoStatic:
            if (battleObjDef.IsStationary()) return false;
            break;
          case LootTableRuleType.OnlyStatic:
            if (!battleObjDef.IsStationary()) return false;
            break;
      }
    }
    return toReturn;
  }

  public bool DoesTablePass(BattleObjectDef battleObjDef, GamePromo promoDef)
  {
    return true;
  }

  public void CalculateTotals()
  {
    totalRange = 0;
    totalPercent = 0f;
    maxHeight = 0;
    chances = new int[items.Count];

    // Example: weights [10,30,0] give chances [10,30,0], maxHeight 30 and totalRange 40.
    for (int i = 0; i < items.Count; i++)
    {
      chances[i] = items[i].itemWeight;
      if (chances[i] > maxHeight) maxHeight = chances[i];
      totalRange += items[i].itemWeight;
      totalPercent += items[i].itemPercent;
    }
  }

  public void AddItem()
  {
    Item newItem = new Item();
    newItem.color = new MyColor(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), 1f);
    newItem.type = E.UseItemTypes.None;
    items.Add(newItem);
  }

  public void RemoveItem(int i)
  {
    items.RemoveAt(i);
  }

  public void AddRule()
  {
    rules.Add(new LootTableRule());
  }

  public void RemoveRule()
  {
    if (rules.Count > 0)
    {
      rules.RemoveAt(rules.Count - 1);
    }
  }
}

// All of the loot tables defined for the game
[XmlRoot]
public class DropTables
{
  [XmlArray, XmlArrayItem] public List<LootTable> tables;
	[XmlAttribute] public int TableCount;

  public DropTables()
  {
    tables = new List<LootTable>();
  }

  /// <summary>
  /// Any out-of-range id turns the whole output into null rather than leaving a gap. Example: ids
  /// [0,7] with three tables give null.
  /// </summary>
  public void GetTablesOfIds(int[] tableIds, out LootTable[] lootTables)
  {
    lootTables = new LootTable[tableIds.Length];

    for (int i = 0; i < tableIds.Length; i++)
    {
      int id = tableIds[i];
      if (id >= 0 && id < tables.Count)
      {
        lootTables[i] = tables[id];
      }
      else
      {
        lootTables = null;
        break;
      }
    }
  }

  public LootTable GetTableOfId(int id)
  {
    if (id >= 0 && id < tables.Count)
    {
      return tables[id];
    }
    return null;
  }

  public void TablesRoll(LootTable[] theTables, ref List<Item> itemsList, BattleObjectDef def)
  {
    for (int i = 0; i < theTables.Length; i++)
    {
      LootTable table = theTables[i];
      if (table != null)
      {
        Item rolledItem = table.TableRoll();
        if (rolledItem.type != E.UseItemTypes.None)
        {
          // Adds the table's own Item object, so changes to it, such as rolledAmount, are seen
          // through the table.
          itemsList.Add(rolledItem);
        }
      }
    }
  }

  public void AddTable()
  {
    LootTable lootTable = new LootTable();
    // Ids come from TableCount, and RemoveTable renumbers every id to match its list position,
    // which GetTableOfId's index lookup relies on.
    lootTable.id = TableCount;
    tables.Add(lootTable);
		TableCount++;
  }

  public void RemoveTable(int i)
  {
    tables.RemoveAt(i);
		TableCount--;
		for(int j = 0;j < tables.Count;j++)
		{
			tables[j].id = j;
		}
  }
	
	/// <summary>
	/// Rebuilds only the weight arrays for every table; unlike CalculateTotals, it leaves totals
	/// and maxHeight unchanged.
	/// </summary>
	public void LoadAllChanceArrays()
	{
		for(int i = 0;i < tables.Count;i++)
		{
			tables[i].chances = new int[tables[i].items.Count];
			for(int j = 0;j < tables[i].chances.Length;j++)
			{
				tables[i].chances[j] = tables[i].items[j].itemWeight;
			}
		}
	}
}
