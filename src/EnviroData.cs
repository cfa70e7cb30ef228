/*
 * Holds one EnviroDef per environment slot 0 to 12, each with a loop order of integer ids, a list
 * of event distances and, for slots 0 to 4 only, an EnviroEventDef. Slots 5 to 12 never get an
 * eventDef, so it stays null there and readers must check it.
 */
using UnityEngine;

public class EnviroDef
{
	public int[] loopOrder;
	public EnviroEventDef eventDef;
	public int[] eventDistances;
}

/// <summary>
/// Three parallel arrays: index i pairs a section id, a weight and an event type.
/// </summary>
public class EnviroEventDef
{
	public int[] eventSections;
	public EnviroEventType[] eventTypes;
	public int [] eventWeight;
	
	/// <summary>
	/// Argument order is sections, weights, types, unlike the field order; the arrays are stored as
	/// given with no check that their lengths match.
	/// </summary>
	public EnviroEventDef(int[] secIds, int [] weight, EnviroEventType[] types)
	{
		eventSections = secIds;
		eventTypes = types;
		eventWeight = weight;
	}
}

public class EnviroData
{
	public EnviroDef[] data = new EnviroDef[13];

	public EnviroData()
	{
		// Meadow (0)
		data[0] = new EnviroDef();
		data[0].loopOrder = new int[] { 0, 1 };	
		data[0].eventDistances = new int[] {10, 50, 90};
		// Each table opens with section -1, weight 0 and None; here the weights total 8, with 5 on
		// birds and 3 on rabbits.
		data[0].eventDef = new EnviroEventDef(
			new int[] {-1, 0, 1},
			new int[] { 0, 5, 3},
			new EnviroEventType[] {EnviroEventType.None, EnviroEventType.BirdsFlyingAbove, EnviroEventType.RabbitsFollowDash}
		);
		
		// Meadow End (1)
		data[1] = new EnviroDef();
		data[1].loopOrder = new int[] { 0, 1 };	
		// An empty array rather than null, so reading its length gives 0.
		data[1].eventDistances = new int[] {};
		data[1].eventDef = new EnviroEventDef(
			new int[] {-1, 0},
			new int[] { 0, 10},
			new EnviroEventType[] {EnviroEventType.None, EnviroEventType.BabyBatSpawning}
		);
		
		// Cave (2)
		data[2] = new EnviroDef();
		data[2].loopOrder = new int[] { 0, 1 };	
		data[2].eventDistances = new int[] {10};
		data[2].eventDef = new EnviroEventDef(
			new int[] {-1, 0},
			new int[] { 0, 10},
			new EnviroEventType[] {EnviroEventType.None, EnviroEventType.OozeSpawnEvent}
		);
		
		// Swamp (3)
		data[3] = new EnviroDef();
		data[3].loopOrder = new int[] { 0, 1 };	
		data[3].eventDistances = new int[] {10};
		// Two real events carry weight 0 like None, and section 0 appears twice, so section ids
		// are not unique within one table.
		data[3].eventDef = new EnviroEventDef(
			new int[] {-1, 0, 1, 0},
			new int[] { 0, 5, 0, 0},
			new EnviroEventType[] {EnviroEventType.None, EnviroEventType.BugsFlyingAround, EnviroEventType.HeadsPoppingOutOfPuddles,
				EnviroEventType.FishJumpingOutOfWaterOverPath}
		);
		
		// Lich Tower (4)
		data[4] = new EnviroDef();
		data[4].loopOrder = new int[] { 0, 1};
		data[4].eventDistances = new int[] { 10, 60 };
		// Lich Tower is the only slot from 0 to 4 with two distances and a single real event.
		data[4].eventDef = new EnviroEventDef(
			new int[] {-1, 0},
			new int[] { 0, 10},
			new EnviroEventType[] {EnviroEventType.None, EnviroEventType.GlobeFallRollToPlayerTapToDestroy}
		);
		
		// Swamp end (5)
		data[5] = new EnviroDef();
		data[5].loopOrder = new int[] { 0, 1};
		data[5].eventDistances = new int[] {  };
		
		// Boss BG0 (6)
		data[6] = new EnviroDef();
		// Boss slots 6 and 7 have empty loop orders, unlike boss slots 8 to 11.
		data[6].loopOrder = new int[] { };	
		data[6].eventDistances = new int[] {  };
		
		// Boss BG1 (7)
		data[7] = new EnviroDef();
		data[7].loopOrder = new int[] { };	
		data[7].eventDistances = new int[] {  };
		
		// BOSS BG2 (8)
		data[8] = new EnviroDef();
		data[8].loopOrder = new int[] {0, 1};
		data[8].eventDistances = new int[] {  };
		
		// BOSS BG3 (9)
		data[9] = new EnviroDef();
		data[9].loopOrder = new int[] { 0, 1};
		data[9].eventDistances = new int[] {  };
		
		// BOSS BG4 (10)
		data[10] = new EnviroDef();
		data[10].loopOrder = new int[] { 0, 1};
		data[10].eventDistances = new int[] {  };
		
		// BOSS BG GOBLIN (11)
		data[11] = new EnviroDef();
		data[11].loopOrder = new int[] { 0, 1};
		data[11].eventDistances = new int[] {  };
		
		//1k (12)
		data[12] = new EnviroDef();
		// The only loop order that uses id 2 or repeats ids, with seven steps against two
		// elsewhere.
		data[12].loopOrder = new int[] { 0, 1, 2, 0, 2, 1, 2};
		data[12].eventDistances = new int[] {10, 100 };
	}
}
