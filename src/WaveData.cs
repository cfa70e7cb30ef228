/*
 * Builds a fixed table of 103 WaveDef entries, indexed 0 to 102, inside the constructor and
 * exposes it through the public waveData array. Each slot first gets a fresh WaveDef whose id
 * equals its index. Most indexes then get a SetSpawnControl call plus spawn and static arrays.
 * spawnIDS pairs by position with spawnChances, spawnMinLevel and spawnMaxLevel, and staticIDS
 * pairs with staticChances. Entries are reached only by index, so the order of the blocks below
 * doesn't matter, except where one index has the same field written twice and the later write
 * wins. When GameDetails.isDebug is set, a final pass reports length and min/max mismatches
 * through Unity's Debug.LogError.
 */
using System.Xml.Schema;
using UnityEngine;

/// <summary>
/// The class has only the constructor, so a wave is reached only through waveData by index. The
/// index is the only key a wave has.
/// </summary>
public class WaveData{

	/// <summary>
	/// The field is public and writable, so code holding a WaveData can replace single entries or
	/// the whole array after construction. The constructor sizes it to 103, so valid indexes are 0
	/// to 102.
	/// </summary>
	public WaveDef[] waveData;

	/// <summary>
	/// All of the work happens here, in a fixed order: allocate, fill every slot, configure chosen
	/// indexes, then validate if debugging. Each new WaveData builds its own WaveDef objects, so
	/// two instances share no entries.
	/// </summary>
	public WaveData()
	{

		// If a wave is added above index 102, this size must grow with it. Otherwise the first
		// write to that index throws IndexOutOfRangeException while the constructor runs.
		waveData = new WaveDef[103];



		// Every slot is filled before any configuration, so none of the indexed writes below lands
		// on a null slot. Indexes 8 and 73 are never touched after this loop, so they keep just
		// their id and whatever WaveDef sets by default.
		for(int p = 0; p < waveData.Length; p++)
		{
			waveData[p] = new WaveDef();
			// id mirrors the slot position: waveData[42].id is 42. An entry passed around on its
			// own still carries its index.
			waveData[p].id = p;
		}

		// Index 0 gets only this call and no spawn or static arrays, so those fields stay at
		// WaveDef's defaults. The same four arguments are passed for indexes 31 and 32. Every
		// SetSpawnControl call in this constructor passes 0.25f and 2f as its last two arguments.
		waveData[0].SetSpawnControl(8, 100f, 0.25f, 2f);
		waveData[31].SetSpawnControl(8, 100f, 0.25f, 2f);

		// A single -1 is stored as the only spawn ID. No spawnChances or level arrays are written
		// for index 31, so the debug pass compares this one-element array with whatever WaveDef
		// holds for those fields.
		waveData[31].spawnIDS = new int[] {-1};

		// staticIDS and staticChances both have two entries and pair by position: -1 goes with
		// chance 1, and 53 goes with chance 1.
		waveData[31].staticIDS = new int[] {-1,53};                                                 
		// staticSpawnDetails is written only for indexes 31 and 32 in this table. The array
		// initializer widens the integers 2 and 1 to floats, so the stored values are 4f, 2f and
		// 1f.
		waveData[31].staticSpawnDetails = new float[] {4f, 2, 1};               
		// Equal chances of 1 and 1 give neither static entry more weight than the other in these
		// numbers.
		waveData[31].staticChances = new int[] { 1,1 };


		// Index 32 copies index 31's SetSpawnControl arguments and its single -1 spawn ID. The
		// static arrays below are where the two differ.
		waveData[32].SetSpawnControl(8, 100f, 0.25f, 2f);

		waveData[32].spawnIDS = new int[] {-1};

		// Static ID 35 takes the place of 53. The chances 2 and 1 give -1 twice the number that 35
		// has.
		waveData[32].staticIDS = new int[] {-1,35};                                                 
		// The only differences from index 31's staticSpawnDetails are the first two values: 1f and
		// 0 here against 4f and 2 there.
		waveData[32].staticSpawnDetails = new float[] {1f, 0, 1};               
		waveData[32].staticChances = new int[] { 2,1 };





		//these are the boss levels

		waveData[1].SetSpawnControl(20,1,0.25f, 2f);
		// Boss entries 1 to 6 share one shape: a single spawn ID (20 up to 25 in order), a level
		// range whose min equals its max, a chance of 1, spawnCounts {1, 1} and isBossWave set.
		// Their SetSpawnControl arguments are identical.
		waveData[1].spawnIDS = new int[] {20 };
		// Min and max are both 10. Across the boss entries the fixed level climbs 10, 20, 30, 45,
		// 60, 75. The debug pass accepts min equal to max, since it only rejects min greater than
		// max.
		waveData[1].spawnMinLevel = new int[] {10};
		waveData[1].spawnMaxLevel = new int[] {10 };
		waveData[1].spawnChances = new int[] { 1  };
		// spawnCounts has two values while spawnIDS has one. The debug pass never compares
		// spawnCounts with any other array.
		waveData[1].spawnCounts = new int[] { 1, 1 };
		// isBossWave is set only on indexes 1 to 6 in this constructor. Every other slot keeps
		// WaveDef's default for it.
		waveData[1].isBossWave = true;

		
		
		
		waveData[2].SetSpawnControl(20,1,0.25f, 2f);
		// The same pattern as index 1, moved to spawn ID 21 at a fixed level of 20.
		waveData[2].spawnIDS = new int[] {21 };
		waveData[2].spawnMinLevel = new int[] {20};
		waveData[2].spawnMaxLevel = new int[] {20 };
		waveData[2].spawnChances = new int[] { 1  };
		waveData[2].spawnCounts = new int[] { 1, 1 };
		waveData[2].isBossWave = true;
		
		
		waveData[3].SetSpawnControl(20,1,0.25f, 2f);
		// Spawn ID 22 at a fixed level of 30.
		waveData[3].spawnIDS = new int[] {22 };
		waveData[3].spawnMinLevel = new int[] {30};
		waveData[3].spawnMaxLevel = new int[] {30 };
		waveData[3].spawnChances = new int[] { 1  };
		waveData[3].spawnCounts = new int[] { 1, 1 };
		waveData[3].isBossWave = true;
		
		
		waveData[4].SetSpawnControl(20,1,0.25f, 2f);
		// Spawn ID 23 at a fixed level of 45; the step between boss levels widens from 10 to 15
		// here.
		waveData[4].spawnIDS = new int[] {23 };
		waveData[4].spawnMinLevel = new int[] {45};
		waveData[4].spawnMaxLevel = new int[] {45 };
		waveData[4].spawnChances = new int[] { 1  };
		waveData[4].spawnCounts = new int[] { 1, 1 };
		waveData[4].isBossWave = true;
		
		
		waveData[5].SetSpawnControl(20,1,0.25f, 2f);
		// Spawn ID 24 at a fixed level of 60.
		waveData[5].spawnIDS = new int[] {24 };
		waveData[5].spawnMinLevel = new int[] {60};
		waveData[5].spawnMaxLevel = new int[] {60 };
		waveData[5].spawnChances = new int[] { 1  };
		waveData[5].spawnCounts = new int[] { 1, 1 };
		waveData[5].isBossWave = true;
		
		
		waveData[6].SetSpawnControl(20,1,0.25f, 2f);
		// Spawn ID 25 at a fixed level of 75, the last of the boss entries.
		waveData[6].spawnIDS = new int[] {25 };
		waveData[6].spawnMinLevel = new int[] {75};
		waveData[6].spawnMaxLevel = new int[] {75 };
		waveData[6].spawnChances = new int[] { 1  };
		waveData[6].spawnCounts = new int[] { 1, 1 };
		waveData[6].isBossWave = true;
		
		
		




		// Index 7 sets no spawnMinLevel or spawnMaxLevel, so both stay at WaveDef's defaults.
		waveData[7].SetSpawnControl(100,3,0.25f, 2f);
		                            
		// Spawn ID 9 appears twice as two separate positions. A repeated ID is allowed; each
		// position pairs with its own chance and count.
		waveData[7].spawnIDS = new int[] {9, 9  };
		waveData[7].spawnChances = new int[] { 1 , 1};
		waveData[7].spawnCounts = new int[] { 1, 1 };                                 




		// Index 9 gets this call and isEndWave, and no spawn or static arrays.
		waveData[9].SetSpawnControl(20, 500f, 0.25f, 2f);
		// isEndWave is set on index 9 only in this table.
		waveData[9].isEndWave = true;




		//start of real levels

		{
		// Index 10 opens a run through index 30 built the same way each time: SetSpawnControl,
		// then spawnIDS with spawnChances, spawnMinLevel and spawnMaxLevel matching by position,
		// then spawnCounts, staticIDS and staticChances.
		waveData[10].SetSpawnControl(15,3,0.25f, 2f);
		
		// Spawn ID 5 appears at both positions. Both share levels 1 to 2 but carry chances 2 and
		// 3, so the second position has the larger number.
		waveData[10].spawnIDS = new int[] {5,5};
		waveData[10].spawnMinLevel = new int[] {1,1};
		waveData[10].spawnMaxLevel = new int[] {2,2 };
		waveData[10].spawnChances = new int[] {2 , 3};
		// Here spawnCounts happens to match spawnIDS in length. At index 12 it stays at two values
		// while spawnIDS grows to three, so its length does not follow spawnIDS.
		waveData[10].spawnCounts = new int[] {1, 2 };   
		// staticIDS and staticChances pair by position: 0 with 1, and 1 with 1. The debug pass
		// does not compare these two lengths, so they have to be kept equal by hand when editing.
		waveData[10].staticIDS =  new int[] {0,1}; 
		waveData[10].staticChances =  new int[] { 1, 1 }; 


		waveData[11].SetSpawnControl(20,3,0.25f, 2f);
		
		waveData[11].spawnIDS = new int[] {4,5};
		waveData[11].spawnMinLevel = new int[] {2,2};
		waveData[11].spawnMaxLevel = new int[] {3,3 };
		// Chances 3 and 5 pair with IDs 4 and 5. At index 10 the same slot held 2 and 3.
		waveData[11].spawnChances = new int[] {3,5  };
		waveData[11].spawnCounts = new int[] {1, 3}; 
		waveData[11].staticIDS =  new int[] {0,1}; 
		waveData[11].staticChances =  new int[] { 3, 3 }; 

		waveData[12].SetSpawnControl(30,2.5f,0.25f, 2f);
		
		waveData[12].spawnIDS = new int[] {4,5,2};
		// Read the levels by position: ID 4 gets 2 to 3, ID 5 gets 3 to 4, ID 2 gets 4 to 5.
		waveData[12].spawnMinLevel = new int[] {2,3,4};
		waveData[12].spawnMaxLevel = new int[] {3,4,5 };
		waveData[12].spawnChances = new int[] {4,3,2  };
		waveData[12].spawnCounts = new int[] {2, 4 };  
		// A third static entry, 53, is added with chance 1 against 5 and 5 for the first two.
		waveData[12].staticIDS =  new int[] {0,1, 53}; 
		waveData[12].staticChances =  new int[] { 5, 5 ,1}; 

		waveData[13].SetSpawnControl(40,2f,0.25f, 2f);
		
		waveData[13].spawnIDS = new int[] {4,5,2,3};
		// Debug trace for this entry: four IDs, four chances, four mins and four maxes, so both
		// length checks pass. The pairs (3,6), (5,7), (6,10) and (7,10) each have min not above
		// max, so nothing is logged.
		waveData[13].spawnMinLevel = new int[] {3,5,6,7 };
		waveData[13].spawnMaxLevel = new int[] {6,7,10,10 };
		waveData[13].spawnChances = new int[] {4,3,2,2 };
		waveData[13].spawnCounts = new int[] {2, 5 };  
		waveData[13].staticIDS =  new int[] {0,1}; 
		waveData[13].staticChances =  new int[] { 1, 1 }; 

		waveData[14].SetSpawnControl(20,3,0.25f, 2f);
		
		// Index 14's spawn, chance, count and static arrays are repeated at index 53 with higher
		// levels.
		waveData[14].spawnIDS = new int[] {2,5,3,6};
		waveData[14].spawnMinLevel = new int[] {4,4,5,5 };
		waveData[14].spawnMaxLevel = new int[] {7,8,9,9 };
		waveData[14].spawnChances = new int[] {2,2,3,3 };
		waveData[14].spawnCounts = new int[] {1, 3 }; 
		// Static ID 44 first appears here and recurs beside 0 in later entries, including the 38
		// to 41 and 53 to 56 groups.
		waveData[14].staticIDS =  new int[] { 44,0}; 
		waveData[14].staticChances =  new int[] { 1 , 1}; 



		waveData[15].SetSpawnControl(25,2.5f,0.25f, 2f);
		
		// Indexes 15, 16 and 17 are mirrored by 54, 55 and 56, which use the same IDs, chances,
		// counts and statics with different levels.
		waveData[15].spawnIDS = new int[] {2,3,6};
		waveData[15].spawnMinLevel = new int[] {6,7,7};
		waveData[15].spawnMaxLevel = new int[] {9,10,10 };
		waveData[15].spawnChances = new int[] {3,5,5  };
		waveData[15].spawnCounts = new int[] {1, 3 };  
		waveData[15].staticIDS =  new int[] { 44,0}; 
		waveData[15].staticChances =  new int[] { 1 , 1}; 



		waveData[16].SetSpawnControl(35,2.5f,0.25f, 2f);
		
		waveData[16].spawnIDS = new int[] {3,6,8};
		waveData[16].spawnMinLevel = new int[] {8,8,9};
		waveData[16].spawnMaxLevel = new int[] {11,11,12 };
		waveData[16].spawnChances = new int[] {5,4,1  };
		waveData[16].spawnCounts = new int[] {1, 3 };  
		waveData[16].staticIDS =  new int[] { 44,0}; 
		waveData[16].staticChances =  new int[] { 1 , 1}; 


		waveData[17].SetSpawnControl(45,2.5f,0.25f, 2f);
		
		waveData[17].spawnIDS = new int[] {6,8,7,9};
		// The minimums 10, 9, 8, 11 are not sorted, and neither are the maxima 13, 12, 11, 13.
		// Only the pairing by position matters to the debug pass.
		waveData[17].spawnMinLevel = new int[] {10,9,8,11 };
		waveData[17].spawnMaxLevel = new int[] {13,12,11,13 };
		waveData[17].spawnChances = new int[] {3,1,1,2  };
		waveData[17].spawnCounts = new int[] {1, 4 }; 
		// Static ID 35 is added here as a low-chance extra entry, 6, 6, 1. It shows up the same
		// way in several later static lists.
		waveData[17].staticIDS =  new int[] { 44,0,35}; 
		waveData[17].staticChances =  new int[] { 6 , 6, 1}; 



		waveData[18].SetSpawnControl(25,2.5f,0.25f, 2f);
		
		// ID 9 gets the highest chance, 3, against 2 for IDs 7 and 10.
		waveData[18].spawnIDS = new int[] {7,10,9};
		waveData[18].spawnMinLevel = new int[] {14,14,15 };
		waveData[18].spawnMaxLevel = new int[] {18,18,19 };
		waveData[18].spawnChances = new int[] {2,2,3  };
		waveData[18].spawnCounts = new int[] {1, 3 }; 
		// From index 18 to 21 the static IDs move to 45, 43 and 46, with chances 5, 1 and 2 paired
		// by position.
		waveData[18].staticIDS =  new int[] { 45,43,46}; 
		waveData[18].staticChances =  new int[] { 5 , 1, 2}; 



		waveData[19].SetSpawnControl(30,2.5f,0.25f, 2f);
		
		// Five IDs match five chances, five mins and five maxes. spawnCounts keeps its two-value
		// form.
		waveData[19].spawnIDS = new int[] {7,10,12,13,40 };
		waveData[19].spawnMinLevel = new int[] {16,15,14,16,12 };
		waveData[19].spawnMaxLevel = new int[] {20,19,18,20,16 };
		waveData[19].spawnChances = new int[] {2,2,2,1,1};
		waveData[19].spawnCounts = new int[] {1, 3 }; 
		waveData[19].staticIDS =  new int[] { 45,43,46}; 
		waveData[19].staticChances =  new int[] { 5 , 1, 2}; 


		waveData[20].SetSpawnControl(40,2.5f,0.25f, 2f);
		
		waveData[20].spawnIDS = new int[] {10,12,13,40,41};
		waveData[20].spawnMinLevel = new int[] {16,15,16,13,18 };
		waveData[20].spawnMaxLevel = new int[] {20,19,20,17,22 };
		// Chances 9, 12, 12, 9, 1 pair with IDs 10, 12, 13, 40, 41 by position, so 41 has the
		// smallest number.
		waveData[20].spawnChances = new int[] {9,12,12,9,1};

		waveData[20].spawnCounts = new int[] {1, 4 }; 
		// These single-entry static arrays are replaced two statements later. After construction
		// index 20 holds staticIDS {45, 43, 46} with chances {3, 1, 2}. Indexes 21, 44, 48, 59 and
		// 60 use the same write-then-replace pattern. The extra semicolon is an empty statement.
		waveData[20].staticIDS =  new int[] { 46}; 
		waveData[20].staticChances =  new int[] { 10}; ;

		// This later assignment is the one in effect once the constructor finishes.
		waveData[20].staticIDS =  new int[] { 45,43,46}; 
		waveData[20].staticChances =  new int[] { 3 , 1, 2}; 



		// Six spawn IDs, while spawnCounts stays at two values, {2, 4}.
		waveData[21].SetSpawnControl(50,2f,0.25f, 2f);
		
		waveData[21].spawnIDS = new int[] {10,12,13,11,40,41};
		waveData[21].spawnMinLevel = new int[] {17,16,17,20,14,19 };
		waveData[21].spawnMaxLevel = new int[] {21,20,21,24,18,23 };
		waveData[21].spawnChances = new int[] {9,9,12,9,6,1};
		waveData[21].spawnCounts = new int[] {2, 4 };  

		// Overwritten below: index 21 ends with four static IDs, 45, 43, 46 and 35, with chances
		// 6, 2, 4, 1.
		waveData[21].staticIDS =  new int[] { 46}; 
		waveData[21].staticChances =  new int[] { 10}; ;

		waveData[21].staticIDS =  new int[] { 45,43,46,35}; 
		waveData[21].staticChances =  new int[] { 6 , 2, 4,1}; 



		waveData[22].SetSpawnControl(30,2.5f,0.25f, 2f);
		
		
		// Indexes 22 to 25 switch their statics to 47 and 48.
		waveData[22].spawnIDS = new int[] {7,10,12,14};
		waveData[22].spawnMinLevel = new int[] {24,20,18,24 };
		waveData[22].spawnMaxLevel = new int[] {28,24,22,28 };
		waveData[22].spawnChances = new int[] {2,2,3,3};
		waveData[22].spawnCounts = new int[] {1, 3 }; 
		waveData[22].staticIDS =  new int[] { 47,48}; 
		waveData[22].staticChances =  new int[] { 2 , 1}; 




		waveData[23].SetSpawnControl(35,2.5f,0.25f , 2f);
		
		waveData[23].spawnIDS = new int[] {10,12,14,15};
		// The mins 20, 18, 26, 25 pair with the maxes 24, 22, 30, 29, each four apart.
		waveData[23].spawnMinLevel = new int[] {20,18,26,25 };
		waveData[23].spawnMaxLevel = new int[] {24,22,30,29 };
		waveData[23].spawnChances = new int[] {3,5,5,5};
		waveData[23].spawnCounts = new int[] {1, 3 }; 
		waveData[23].staticIDS =  new int[] { 47,48}; 
		waveData[23].staticChances =  new int[] { 2 , 1}; 



		waveData[24].SetSpawnControl(45,2f,0.25f , 2f);
		
		waveData[24].spawnIDS = new int[] {13,14,15 };
		waveData[24].spawnMinLevel = new int[] {25,28,26};
		waveData[24].spawnMaxLevel = new int[] {29,32,30 };
		waveData[24].spawnChances = new int[] {3,3,2};
		waveData[24].spawnCounts = new int[] {1, 4 }; 
		waveData[24].staticIDS =  new int[] { 47,48}; 
		waveData[24].staticChances =  new int[] { 2 , 1}; 



		waveData[25].SetSpawnControl(55,2f,0.25f , 2f);
		
		waveData[25].spawnIDS = new int[] {13,14,15 };
		waveData[25].spawnMinLevel = new int[] {30,35,31 };
		waveData[25].spawnMaxLevel = new int[] {34,39,35 };
		waveData[25].spawnChances = new int[] {2,3,4};
		waveData[25].spawnCounts = new int[] {2, 4 };   
		// Static 35 comes back as a third entry with chance 1, beside 5 and 3.
		waveData[25].staticIDS =  new int[] { 47,48,35}; 
		waveData[25].staticChances =  new int[] { 5 , 3, 1}; 



		waveData[26].SetSpawnControl(30,2.5f, 0.25f, 2f);
		
		waveData[26].spawnIDS = new int[] {14,15,16 };
		waveData[26].spawnMinLevel = new int[] {40,36,41 };
		waveData[26].spawnMaxLevel = new int[] {44,40,45 };
		waveData[26].spawnChances = new int[] {2,2,3};
		waveData[26].spawnCounts = new int[] {1, 3 }; 
		// Indexes 26 to 30 use statics 49 and 50.
		waveData[26].staticIDS =  new int[] {49,50}; 
		waveData[26].staticChances =  new int[] { 2 , 1}; 



		waveData[27].SetSpawnControl(35,2.5f,0.25f , 2f);
		
		waveData[27].spawnIDS = new int[] {14,15,16,18 };
		waveData[27].spawnMinLevel = new int[] {41,40,42,42 };
		waveData[27].spawnMaxLevel = new int[] {45,44,46,46 };
		waveData[27].spawnChances = new int[] {3,5,5,3};
		waveData[27].spawnCounts = new int[] {1, 4 }; 
		waveData[27].staticIDS =  new int[] {49,50 }; 
		waveData[27].staticChances =  new int[] { 2 , 1}; 



		waveData[28].SetSpawnControl(45,2f, 0.25f , 2f);
		
		// ID 17 has the highest range in this entry, 45 to 49.
		waveData[28].spawnIDS = new int[] {16,18,17 };
		waveData[28].spawnMinLevel = new int[] {41,42,45 };
		waveData[28].spawnMaxLevel = new int[] {44,46,49 };
		waveData[28].spawnChances = new int[] {3,3,2};
		waveData[28].spawnCounts = new int[] {2, 4 }; 
		waveData[28].staticIDS =  new int[] {49,50}; 
		waveData[28].staticChances =  new int[] { 2 , 1}; 




		waveData[29].SetSpawnControl(55,2f, 0.25f, 2f);
		
		waveData[29].spawnIDS = new int[] {16,18,17,19 };
		waveData[29].spawnMinLevel = new int[] {42,43,45,46 };
		waveData[29].spawnMaxLevel = new int[] {46,47,49,50 };
		waveData[29].spawnChances = new int[] {2,3,4,3};
		waveData[29].spawnCounts = new int[] {2, 4 };
		// Static 35 is added again, with chance 1 against 4 and 2.
		waveData[29].staticIDS =  new int[] {49,50 ,35}; 
		waveData[29].staticChances =  new int[] { 4 , 2, 1}; 






		// Index 30 closes the first run. Indexes 31 and 32 were set near the top, so the next
		// block picks up at 33.
		waveData[30].SetSpawnControl(60,2.5f, 0.25f , 2f);
		
		waveData[30].spawnIDS = new int[] {16,18,17,19 };
		waveData[30].spawnMinLevel = new int[] {48,49,51,50 };
		waveData[30].spawnMaxLevel = new int[] {52,53,56,55 };
		waveData[30].spawnChances = new int[] {2,3,4,3};
		waveData[30].spawnCounts = new int[] {2, 4 };  
		waveData[30].staticIDS =  new int[] {49,50,35}; 
		waveData[30].staticChances =  new int[] { 5 , 4, 1}; 
		

				//this is the reborn levels reskinned





		// grass levels	reskinned
		waveData[33].SetSpawnControl(30,2,0.25f, 2f);
		// Indexes 33 to 41 form another group. Several of them give spawnCounts one value per
		// spawn ID, such as 35, 37 and 41, instead of two.
		waveData[33].spawnIDS = new int[] {4,2 };
		waveData[33].spawnMinLevel = new int[] {1,2 };
		waveData[33].spawnMaxLevel = new int[] {3,3 };
		waveData[33].spawnChances = new int[] { 3,2 };
		waveData[33].spawnCounts = new int[] { 1, 3 };
		waveData[33].staticIDS =  new int[] { 0,1}; 
		waveData[33].staticChances =  new int[] { 3, 3 }; 

	
		
		// The second argument here, 0.5f, is the smallest value passed in that position in this
		// table.
		waveData[34].SetSpawnControl(60,0.5f,0.25f, 2f);
		waveData[34].spawnIDS = new int[] {4,2 };
		waveData[34].spawnMinLevel = new int[] {3,4 };
		waveData[34].spawnMaxLevel = new int[] {5,5 };
		waveData[34].spawnChances = new int[] { 5,5 };
		// spawnCounts {5, 5} is the two-value form with both values equal.
		waveData[34].spawnCounts = new int[] { 5,5 };
		waveData[34].staticIDS =  new int[] { 0,1}; 
		waveData[34].staticChances =  new int[] { 4, 4 }; 



		waveData[35].SetSpawnControl(20,2,0.25f, 2f);
		waveData[35].spawnIDS = new int[] {3,4,5,2 };
		// Read by position: ID 3 gets 4 to 6, ID 4 gets 4 to 6, ID 5 gets 3 to 5, ID 2 gets 5 to
		// 7.
		waveData[35].spawnMinLevel = new int[] {4,4,3,5}; 
		waveData[35].spawnMaxLevel = new int[] {6,6,5,7}; 
		waveData[35].spawnChances = new int[] { 2,1,2,1};
		// Four values, one per spawn ID. The counts mirror the chances 2, 1, 2, 1.
		waveData[35].spawnCounts = new int[] { 2,1,2,1 };
		waveData[35].staticIDS =  new int[] { 0,1}; 
		waveData[35].staticChances =  new int[] { 1,1 }; 
		
		
		
		waveData[36].SetSpawnControl(15,1.5f,0.25f, 2f);
		waveData[36].spawnIDS = new int[] {4,2 };
		waveData[36].spawnMinLevel = new int[] {5,5};
		waveData[36].spawnMaxLevel = new int[] {6,7}; 
		waveData[36].spawnChances = new int[] { 4,3 };
		waveData[36].spawnCounts = new int[] { 2,4 };  
		waveData[36].staticIDS =  new int[] { 0,1}; 
		waveData[36].staticChances =  new int[] { 3, 3 }; 
		
		
		
		
		waveData[37].SetSpawnControl(20,2,0.25f , 2f);
		waveData[37].spawnIDS = new int[] {3,4,5,2 };
		waveData[37].spawnMinLevel = new int[] {6,5,4,6};
		waveData[37].spawnMaxLevel = new int[] {7,6,6,7}; 
		waveData[37].spawnChances = new int[] { 3,1,3,1};
		// Again one value per spawn ID: 3, 2, 3, 2.
		waveData[37].spawnCounts = new int[] { 3,2,3,2 };
		waveData[37].staticIDS =  new int[] { 0,1}; 
		waveData[37].staticChances =  new int[] { 1,1 };
		
		
		
		waveData[38].SetSpawnControl(20,3,0.25f, 2f);
		waveData[38].spawnIDS = new int[] {2,5,3,4 };
		waveData[38].spawnMinLevel = new int[] {7,6,8,6};
		waveData[38].spawnMaxLevel = new int[] {8,7,9,7}; 
		waveData[38].spawnChances = new int[] { 2,2,3,3 };
		waveData[38].spawnCounts = new int[] { 1, 3 }; 
		// The separator before 0 is a tab. C# treats it as whitespace, so the array is {44, 0}.
		waveData[38].staticIDS =  new int[] { 44	,0}; 
		waveData[38].staticChances =  new int[] { 1 , 1}; 
		
		
		
		
		waveData[39].SetSpawnControl(60,1.5f,0.25f , 2f);
		
		waveData[39].spawnIDS = new int[] {4,2 };
		waveData[39].spawnMinLevel = new int[] {7,8};
		waveData[39].spawnMaxLevel = new int[] {8,9}; 
		waveData[39].spawnChances = new int[] { 5,5 };
		// Two values against two spawn IDs, with 3 and 2 pairing by position.
		waveData[39].spawnCounts = new int[] { 3,2 }; 
		waveData[39].staticIDS =  new int[] { 0,1}; 
		waveData[39].staticChances =  new int[] { 1,1 }; 
		
		
		
		waveData[40].SetSpawnControl(35,2.5f,0.25f, 2f);
		waveData[40].spawnIDS = new int[] {3,4,5 };
		waveData[40].spawnMinLevel = new int[] {9,8,7}; 
		waveData[40].spawnMaxLevel = new int[] {10,9,8}; 
		waveData[40].spawnChances = new int[] { 5,4,1};
		waveData[40].spawnCounts = new int[] { 1, 3 }; 
		waveData[40].staticIDS =  new int[] { 44,0}; 
		waveData[40].staticChances =  new int[] { 1 , 1}; 
		
		
		
		
		waveData[41].SetSpawnControl(50,2.5f,0.25f, 2f);
		// Spawn ID 10 joins the grass IDs 3, 4 and 5 here, with chance 9 like two of the others.
		waveData[41].spawnIDS = new int[] {3,4,5,10 };
		waveData[41].spawnMinLevel = new int[] {9,8,8,8}; 
		waveData[41].spawnMaxLevel = new int[] {10,9,9,9}; 
		waveData[41].spawnChances = new int[] { 9,9,8,9 };
		// All four spawnCounts values are 10, one per spawn ID.
		waveData[41].spawnCounts = new int[] { 10,10,10,10 };
		waveData[41].staticIDS =  new int[] { 44,0}; 
		waveData[41].staticChances =  new int[] { 1 , 1}; 
		
			


		// Indexes 53 to 56 are written before 42 to 46. Each write targets a fixed index, so
		// source order between different indexes does not change the table.
		waveData[53].SetSpawnControl(40,3f,0.25f, 2f);

		waveData[53].spawnIDS = new int[] {2,5,3,6};
		// This entry has the same spawnIDS, chances, counts and statics as index 14. It raises the
		// level ranges and the first SetSpawnControl argument, from 20 to 40.
		waveData[53].spawnMinLevel = new int[] {9,8,10,10 };
		waveData[53].spawnMaxLevel = new int[] {10,9,12,12 };
		waveData[53].spawnChances = new int[] {2,2,3,3 };
		waveData[53].spawnCounts = new int[] {1, 3 }; 
		waveData[53].staticIDS =  new int[] { 44,0}; 
		waveData[53].staticChances =  new int[] { 1 , 1}; 





		waveData[54].SetSpawnControl(50,2.5f,0.25f, 2f);

		// Same IDs, chances, counts and statics as index 15. The levels differ, and the first
		// argument is 50 against 25.
		waveData[54].spawnIDS = new int[] {2,3,6};
		waveData[54].spawnMinLevel = new int[] {10,11,11};
		waveData[54].spawnMaxLevel = new int[] {11,13,13 };
		waveData[54].spawnChances = new int[] {3,5,5 };
		waveData[54].spawnCounts = new int[] {1, 3 }; 
		waveData[54].staticIDS =  new int[] { 44,0}; 
		waveData[54].staticChances =  new int[] { 1 , 1}; 



		waveData[55].SetSpawnControl(70,2.5f,0.25f, 2f);

		// This mirrors index 16, with the first argument doubled from 35 to 70 and levels shifted
		// up.
		waveData[55].spawnIDS = new int[] {3,6,8};
		waveData[55].spawnMinLevel = new int[] {11,12,12};
		waveData[55].spawnMaxLevel = new int[] {13,14,14 };
		waveData[55].spawnChances = new int[] {5,4,1 };
		waveData[55].spawnCounts = new int[] {1, 3 }; 
		waveData[55].staticIDS =  new int[] { 44,0}; 
		waveData[55].staticChances =  new int[] { 1 , 1}; 




		waveData[56].SetSpawnControl(90,2.5f,0.25f, 2f);

		// This mirrors index 17, down to the 44, 0, 35 statics with chances 6, 6, 1. The first
		// argument is 90 against 45.
		waveData[56].spawnIDS = new int[] {6,8,7,9};
		waveData[56].spawnMinLevel = new int[] {13,13,12,13 };
		waveData[56].spawnMaxLevel = new int[] {15,15,14,15 };
		waveData[56].spawnChances = new int[] {3,1,1,2 };
		waveData[56].spawnCounts = new int[] {1, 4 }; 

		waveData[56].staticIDS =  new int[] { 44,0,35}; 
		waveData[56].staticChances =  new int[] { 6 , 6, 1}; 


	
		waveData[42].SetSpawnControl(30,2.5f,0.25f, 2f);
		
		// Indexes 42 to 46 all use the 45, 43, 46 static set, except 44, whose statics are
		// replaced below.
		waveData[42].spawnIDS = new int[] {7,10,8,40};
		waveData[42].spawnMinLevel = new int[] {12,12,13,11};
		waveData[42].spawnMaxLevel = new int[] {14,14,15,13 };
		waveData[42].spawnChances = new int[] {2,2,2,2  };
		waveData[42].spawnCounts = new int[] {1, 3 }; 
		waveData[42].staticIDS =  new int[] { 45,43,46}; 
		waveData[42].staticChances =  new int[] { 5 , 1, 2}; 



		waveData[43].SetSpawnControl(25,2.5f,0.25f, 2f);
		
		waveData[43].spawnIDS = new int[] {7,10,9};
		waveData[43].spawnMinLevel = new int[] {12,11,14 };
		waveData[43].spawnMaxLevel = new int[] {14,13,16 };
		waveData[43].spawnChances = new int[] {2,2,3  };
		waveData[43].spawnCounts = new int[] {1, 3 }; 
		waveData[43].staticIDS =  new int[] { 45,43,46}; 
		waveData[43].staticChances =  new int[] { 5 , 1, 2}; 



		waveData[44].SetSpawnControl(40,2.5f,0.25f, 2f);
		
		// Six spawn IDs match six chances, six mins and six maxes. IDs 7 and 8 are added at the
		// end with chance 1 each.
		waveData[44].spawnIDS = new int[] {10,12,13,40, 7,8};
		waveData[44].spawnMinLevel = new int[] {16,16,17,14,17,18 };
		waveData[44].spawnMaxLevel = new int[] {18,18,19,16,19,20 };
		waveData[44].spawnChances = new int[] {9,12,12,9,1,1};

		waveData[44].spawnCounts = new int[] {1, 4 }; 
		// Replaced two statements later. Index 44 ends with staticIDS {47, 48} and chances {3, 1},
		// not the 46-based set used by the rest of its group.
		waveData[44].staticIDS =  new int[] { 46}; 
		waveData[44].staticChances =  new int[] { 10}; ;

		waveData[44].staticIDS =  new int[] { 47,48}; 
		waveData[44].staticChances =  new int[] { 3 , 1}; 



		waveData[45].SetSpawnControl(50,2.5f,0.25f, 2f);
		
		waveData[45].spawnIDS = new int[] {7,10,12,40,8 };
		waveData[45].spawnMinLevel = new int[] {17,16,16,14,18};
		waveData[45].spawnMaxLevel = new int[] {19,18,18,16,20};
		waveData[45].spawnChances = new int[] {2,2,2,2,2};
		waveData[45].spawnCounts = new int[] {1, 3 }; 
		waveData[45].staticIDS =  new int[] { 45,43,46}; 
		waveData[45].staticChances =  new int[] { 5 , 1, 2}; 



		waveData[46].SetSpawnControl(50,2.5f,0.25f, 2f);
		
		// Index 46 repeats 45's five IDs and adds 9, with every chance equal at 2.
		waveData[46].spawnIDS = new int[] {7,10,12,40,8,9 };
		waveData[46].spawnMinLevel = new int[] {17,16,16,14,18,18 };
		waveData[46].spawnMaxLevel = new int[] {19,18,18,16,20,20 };
		waveData[46].spawnChances = new int[] {2,2,2,2,2,2};
		waveData[46].spawnCounts = new int[] {1, 3 }; 
		waveData[46].staticIDS =  new int[] { 45,43,46}; 
		waveData[46].staticChances =  new int[] { 5 , 1, 2}; 

		


// Index 57 mirrors index 43's IDs, chances, counts and statics. The levels are higher and the
// first argument is 50 against 25.
waveData[57].SetSpawnControl(50,2.5f,0.25f, 2f);
		
		waveData[57].spawnIDS = new int[] {7,10,9};
		waveData[57].spawnMinLevel = new int[] {18,17,20 };
		waveData[57].spawnMaxLevel = new int[] {20,19,22 };
		waveData[57].spawnChances = new int[] {2,2,3  };
		waveData[57].spawnCounts = new int[] {1, 3 }; 
		waveData[57].staticIDS =  new int[] { 45,43,46}; 
		waveData[57].staticChances =  new int[] { 5 , 1, 2}; 



		waveData[58].SetSpawnControl(60,2.5f,0.25f, 2f);
		
		waveData[58].spawnIDS = new int[] {7,10,12,13,40 };
		waveData[58].spawnMinLevel = new int[] {18,17,17,18,16};
		waveData[58].spawnMaxLevel = new int[] {20,19,19,20,18 };
		waveData[58].spawnChances = new int[] {2,2,2,1,1};
		waveData[58].spawnCounts = new int[] {1, 3 }; 
		waveData[58].staticIDS =  new int[] { 45,43,46}; 
		waveData[58].staticChances =  new int[] { 5 , 1, 2}; 


		waveData[59].SetSpawnControl(80,2.5f,0.25f, 2f);
		
		// Same IDs, chances and counts as index 20, with the first argument doubled to 80. Its
		// statics go through the same write-then-replace pair.
		waveData[59].spawnIDS = new int[] {10,12,13,40,41};
		waveData[59].spawnMinLevel = new int[] {17,17,18,16,18 };
		waveData[59].spawnMaxLevel = new int[] {19,19,20,18,20 };
		waveData[59].spawnChances = new int[] {9,12,12,9,1};

		waveData[59].spawnCounts = new int[] {1, 4 }; 
		waveData[59].staticIDS =  new int[] { 46}; 
		waveData[59].staticChances =  new int[] { 10}; ;

		waveData[59].staticIDS =  new int[] { 45,43,46}; 
		waveData[59].staticChances =  new int[] { 3 , 1, 2}; 



		waveData[60].SetSpawnControl(100,2f,0.25f, 2f);
		
		// This mirrors index 21's IDs, chances and counts. The first argument is 100 against 50,
		// and the levels are narrower, each range spanning two.
		waveData[60].spawnIDS = new int[] {10,12,13,11,40,41};
		waveData[60].spawnMinLevel = new int[] {17,19,18,20,16,19};
		waveData[60].spawnMaxLevel = new int[] {19,21,20,22,18,21};
		waveData[60].spawnChances = new int[] {9,9,12,9,6,1};
		waveData[60].spawnCounts = new int[] {2, 4 };  

		waveData[60].staticIDS =  new int[] { 46}; 
		waveData[60].staticChances =  new int[] { 10}; ;

		// The replacing pair leaves index 60 with four static IDs, including 35, and chances 6, 2,
		// 4, 1.
		waveData[60].staticIDS =  new int[] { 45,43,46,35}; 
		waveData[60].staticChances =  new int[] { 6 , 2, 4,1}; 



		waveData[61].SetSpawnControl(60,2.5f,0.25f, 2f);
		
		
		waveData[61].spawnIDS = new int[] {7,10,12,40};
		waveData[61].spawnMinLevel = new int[] {18,17,19,16 };
		waveData[61].spawnMaxLevel = new int[] {20,19,21,18 };
		waveData[61].spawnChances = new int[] {2,2,2,2};
		waveData[61].spawnCounts = new int[] {1, 3 }; 
		waveData[61].staticIDS =  new int[] { 45,43,46}; 
		waveData[61].staticChances =  new int[] { 5 , 1, 2}; 




		waveData[62].SetSpawnControl(50,2.5f,0.25f , 2f);
		
		waveData[62].spawnIDS = new int[] {7,10,9};
		waveData[62].spawnMinLevel = new int[] {18,17,19 };
		waveData[62].spawnMaxLevel = new int[] {20,19,21 };
		waveData[62].spawnChances = new int[] {2,2,3};
		waveData[62].spawnCounts = new int[] {1, 3 }; 
		waveData[62].staticIDS =  new int[] { 45,43,46}; 
		waveData[62].staticChances =  new int[] { 5 , 1, 2}; 



		waveData[63].SetSpawnControl(100,2.5f,0.25f , 2f);
		
		// Five IDs against five chances, mins and maxes, with 8 added last.
		waveData[63].spawnIDS = new int[] {7,10,12,40 ,8};
		waveData[63].spawnMinLevel = new int[] {19,18,18,16, 20 };
		waveData[63].spawnMaxLevel = new int[] {21,20,20,18, 22 };
		waveData[63].spawnChances = new int[] {2,2,2,2, 2};
		waveData[63].spawnCounts = new int[] {1, 3 }; 
		waveData[63].staticIDS =  new int[] { 45,43,46}; 
		waveData[63].staticChances =  new int[] { 5 , 1, 2}; 



		waveData[64].SetSpawnControl(100,2.5f,0.25f , 2f);
		
		waveData[64].spawnIDS = new int[] {7,10,12,40,8,9 };
		waveData[64].spawnMinLevel = new int[] {19,18,18,16, 20, 21};
		waveData[64].spawnMaxLevel = new int[] {21,20,20,18, 22, 23};
		waveData[64].spawnChances = new int[] {2,2,2,2,2,2};
		waveData[64].spawnCounts = new int[] {1, 3 }; 
		waveData[64].staticIDS =  new int[] { 45,43,46}; 
		waveData[64].staticChances =  new int[] { 5 , 1, 2}; 





		//last set of normal levels

		waveData[47].SetSpawnControl(50,2.5f,0.25f , 2f);
		
		// Seven spawn IDs is the longest spawn list in the table. Each one still has its own
		// chance, min and max.
		waveData[47].spawnIDS = new int[] {7,10,12 ,13, 41, 42, 9 };
		waveData[47].spawnMinLevel = new int[] {21,22,21,22, 22, 23, 23 };
		waveData[47].spawnMaxLevel = new int[] {23,24,23,24, 24, 25, 25 };
		waveData[47].spawnChances = new int[] {2,2,3,3, 1, 1, 2};
		waveData[47].spawnCounts = new int[] {1, 3 }; 
		waveData[47].staticIDS =  new int[] {47,48}; 
		waveData[47].staticChances =  new int[] { 2 , 1}; 




		waveData[48].SetSpawnControl(50,2f,0.25f , 2f);
		
		waveData[48].spawnIDS = new int[] {10,12,13,11,40,41};
		waveData[48].spawnMinLevel = new int[] {21,21,22,22,21, 22 };
		waveData[48].spawnMaxLevel = new int[] {23,23,24,24,23, 24 };
		waveData[48].spawnChances = new int[] {9,9,12,9,6,1};
		waveData[48].spawnCounts = new int[] {2, 4 };

		// Replaced two statements later, so index 48 ends with statics {47, 48} and chances {2,
		// 1}.
		waveData[48].staticIDS =  new int[] { 48}; 
		waveData[48].staticChances =  new int[] { 10}; ;

		waveData[48].staticIDS =  new int[] { 47,48}; 
		waveData[48].staticChances =  new int[] { 2 , 1}; 



		waveData[49].SetSpawnControl(50,2.5f,0.25f, 2f);
		
		waveData[49].spawnIDS = new int[] {7,10,12,40,8 };
		waveData[49].spawnMinLevel = new int[] {21,22,21,20,22 };
		waveData[49].spawnMaxLevel = new int[] {23,24,23,22,24 };
		waveData[49].spawnChances = new int[] {2,2,2,2,2};
		waveData[49].spawnCounts = new int[] {1, 3 }; 
		waveData[49].staticIDS =  new int[] { 47,48}; 
		waveData[49].staticChances =  new int[] { 5, 1}; 



		waveData[50].SetSpawnControl(25,2f,0.25f, 2f);
		
		// Indexes 50 and 51 share chances, counts and statics. They differ only in the first spawn
		// ID, 13 against 11, and that ID's level range.
		waveData[50].spawnIDS = new int[] {13,14,15 };
		waveData[50].spawnMinLevel = new int[] {22,23,21 };
		waveData[50].spawnMaxLevel = new int[] {24,25,23 };
		waveData[50].spawnChances = new int[] {2,3,4};
		waveData[50].spawnCounts = new int[] {2, 4 };  
		waveData[50].staticIDS =  new int[] { 47,48,35}; 
		waveData[50].staticChances =  new int[] { 5 , 3, 1}; 


		waveData[51].SetSpawnControl(25,2f,0.25f , 2f);
		
		waveData[51].spawnIDS = new int[] {11,14,15 };
		waveData[51].spawnMinLevel = new int[] {23,23,21 };
		waveData[51].spawnMaxLevel = new int[] {25,25,23 };
		waveData[51].spawnChances = new int[] {2,3,4};
		waveData[51].spawnCounts = new int[] {2, 4 };  
		waveData[51].staticIDS =  new int[] { 47,48,35}; 
		waveData[51].staticChances =  new int[] { 5 , 3, 1}; 




		waveData[65].SetSpawnControl(60,2.5f,0.25f, 2f);
		
		// Indexes 65 to 68 use statics 47 and 48, and 69 to 72 use 49 and 50. Each group adds 35
		// in its last entry.
		waveData[65].spawnIDS = new int[] {7,10,12,14};
		waveData[65].spawnMinLevel = new int[] {24,24,24,25 };
		waveData[65].spawnMaxLevel = new int[] {26,26,26,27 };
		waveData[65].spawnChances = new int[] {2,2,3,3};
		waveData[65].spawnCounts = new int[] {1, 3 }; 
		waveData[65].staticIDS =  new int[] { 47,48}; 
		waveData[65].staticChances =  new int[] { 2 , 1}; 



		waveData[66].SetSpawnControl(70,2.5f,0.25f, 2f);
		
		waveData[66].spawnIDS = new int[] {10,12,14,15 };
		waveData[66].spawnMinLevel = new int[] {24,24,25,24 };
		waveData[66].spawnMaxLevel = new int[] {26,26,27,26 };
		waveData[66].spawnChances = new int[] {3,5,5,5 };
		waveData[66].spawnCounts = new int[] {1, 3 }; 
		waveData[66].staticIDS =  new int[] { 47,48}; 
		waveData[66].staticChances =  new int[] { 2 , 1}; 




		waveData[67].SetSpawnControl(90,2f,0.25f, 2f);
		
		waveData[67].spawnIDS = new int[] {13,14,15 };
		waveData[67].spawnMinLevel = new int[] {24,25,24 };
		waveData[67].spawnMaxLevel = new int[] {26,27,26 };
		waveData[67].spawnChances = new int[] {3,3,2};
		waveData[67].spawnCounts = new int[] {1, 4 }; 
		waveData[67].staticIDS =  new int[] { 47,48}; 
		waveData[67].staticChances =  new int[] { 2 , 1}; 




		waveData[68].SetSpawnControl(110,2f,0.25f , 2f);
		
		waveData[68].spawnIDS = new int[] {13,14,15 };
		waveData[68].spawnMinLevel = new int[] {24,25,24 };
		waveData[68].spawnMaxLevel = new int[] {26,27,26 };
		waveData[68].spawnChances = new int[] {2,3,4};
		waveData[68].spawnCounts = new int[] {2, 4 }; 

		// Static 35 is added with chance 1, beside 5 and 3.
		waveData[68].staticIDS =  new int[] { 47,48 ,35}; 
		waveData[68].staticChances =  new int[] { 5 , 3, 1}; 




		waveData[69].SetSpawnControl(60,2.5f,0.25f, 2f);
		
		waveData[69].spawnIDS = new int[] {14,15,16 };
		waveData[69].spawnMinLevel = new int[] {30,29,30 };
		waveData[69].spawnMaxLevel = new int[] {32,31,32 };
		waveData[69].spawnChances = new int[] {2,2,3};
		waveData[69].spawnCounts = new int[] {1, 3 }; 
		waveData[69].staticIDS =  new int[] {49,50}; 
		waveData[69].staticChances =  new int[] { 2 , 1}; 



		waveData[70].SetSpawnControl(70,2.5f,0.25f, 2f);
		
		// ID 18 runs 32 to 34, the highest range in this entry.
		waveData[70].spawnIDS = new int[] {14,15,16,18 };
		waveData[70].spawnMinLevel = new int[] {30,29,30,32 };
		waveData[70].spawnMaxLevel = new int[] {32,31,32,34 };
		waveData[70].spawnChances = new int[] {3,5,5,3};
		waveData[70].spawnCounts = new int[] {1, 4 }; 
		waveData[70].staticIDS =  new int[] {49,50 }; 
		waveData[70].staticChances =  new int[] { 2 , 1}; 



		waveData[71].SetSpawnControl(90,2f, 0.25f , 2f);
		
		waveData[71].spawnIDS = new int[] {16,18,17 };
		waveData[71].spawnMinLevel = new int[] {30,32,33 };
		waveData[71].spawnMaxLevel = new int[] {32,34,35 };
		waveData[71].spawnChances = new int[] {3,3,2};
		waveData[71].spawnCounts = new int[] {2, 4 }; 
		waveData[71].staticIDS =  new int[] {49,50}; 
		waveData[71].staticChances =  new int[] { 2 , 1}; 




		waveData[72].SetSpawnControl(110,2f, 0.25f, 2f);
		
		// Four IDs with chances 2, 3, 4, 3. ID 17 has the largest number.
		waveData[72].spawnIDS = new int[] {16,18,17,19 };
		waveData[72].spawnMinLevel = new int[] {31,33,34,34 };
		waveData[72].spawnMaxLevel = new int[] {33,35,36,36 };
		waveData[72].spawnChances = new int[] {2,3,4,3};
		waveData[72].spawnCounts = new int[] {2, 4 };
		waveData[72].staticIDS =  new int[] {49,50 ,35}; 
		waveData[72].staticChances =  new int[] { 4 , 2, 1}; 





		//custom dick level_1
		
		waveData[52].SetSpawnControl(50,2f,0.25f, 2f);
		
		// Index 52 sets spawn and level arrays but no staticIDS or staticChances, so those stay at
		// WaveDef's defaults.
		waveData[52].spawnIDS = new int[] {40,10};
		waveData[52].spawnMinLevel = new int[] {11,12 };
		waveData[52].spawnMaxLevel = new int[] {13,14 };
		waveData[52].spawnChances = new int[] {5,4};
		waveData[52].spawnCounts = new int[] {2, 3 }; 
		


		{
		
		//these are just the reborn levels because we don't want to fuck with the numbering system of all the other screens, the code gets really really ugly.

						waveData[74].SetSpawnControl(30,2,0.25f, 2f);
						// Indexes 74 to 79 follow. Index 73 is skipped and holds only its id.
						// Spawn IDs 54 and 55 first appear here.
						waveData[74].spawnIDS = new int[] {3,5,55,54 };
						waveData[74].spawnMinLevel = new int[] {5,3,4,6}; 
						waveData[74].spawnMaxLevel = new int[] {7,5,6,8}; 
						waveData[74].spawnChances = new int[] { 2,2,1,1};
						waveData[74].spawnCounts = new int[] { 2,2,2,1 }; 
						waveData[74].staticIDS =  new int[] { 0,1}; 
						waveData[74].staticChances =  new int[] { 1,1 }; 
		
		
		
						waveData[75].SetSpawnControl(20,2,0.25f, 2f);
						waveData[75].spawnIDS = new int[] {3,5 };
						waveData[75].spawnMinLevel = new int[] {3,5}; 
						waveData[75].spawnMaxLevel = new int[] {5,7}; 
						waveData[75].spawnChances = new int[] { 1,2};
						waveData[75].spawnCounts = new int[] { 2,1  }; 
						waveData[75].staticIDS =  new int[] { 0,1}; 
						waveData[75].staticChances =  new int[] { 1,1 }; 
		
		
						waveData[76].SetSpawnControl(20,2,0.25f, 2f);
						// ID 55 appears twice, with ranges 5 to 7 and 6 to 8 and chances 2 and 1.
						waveData[76].spawnIDS = new int[] {55,55 };
						waveData[76].spawnMinLevel = new int[] {5,6}; 
						waveData[76].spawnMaxLevel = new int[] {7,8}; 
						waveData[76].spawnChances = new int[] { 2,1};
						waveData[76].spawnCounts = new int[] { 2,1 }; 
						waveData[76].staticIDS =  new int[] { 0,1}; 
						waveData[76].staticChances =  new int[] { 1,1 }; 
		
		
						waveData[77].SetSpawnControl(20,3,0.25f, 2f);
						// ID 5 appears twice with identical levels 2 to 4. Only the chances, 2 and
						// 1, tell the positions apart.
						waveData[77].spawnIDS = new int[] {5,5};
						waveData[77].spawnMinLevel = new int[] {2,2}; 
						waveData[77].spawnMaxLevel = new int[] {4,4}; 
						waveData[77].spawnChances = new int[] { 2,1 };
						waveData[77].spawnCounts = new int[] { 1, 1}; 
						waveData[77].staticIDS =  new int[] { 0,1}; 
						waveData[77].staticChances =  new int[] { 1,1 }; 
		
						waveData[78].SetSpawnControl(30,2.5f,0.25f, 2f);
						
						waveData[78].spawnIDS = new int[] {3,5};
						waveData[78].spawnMinLevel = new int[] {3,7}; 
						waveData[78].spawnMaxLevel = new int[] {5,9}; 
						waveData[78].spawnChances = new int[] {2,2 };
						waveData[78].spawnCounts = new int[] {2, 2 }; 
		waveData[78].staticIDS =  new int[] { 0,1} ; 
		waveData[78].staticChances =  new int[] { 1, 1}; 
		
		waveData[79].SetSpawnControl(30,2.5f,0.25f, 2f);
		
			// Three IDs with three chances and three spawnCounts values. ID 55 comes last with
			// chance 1.
			waveData[79].spawnIDS = new int[] {3,5, 55};
			waveData[79].spawnMinLevel = new int[] {3,8, 9}; 
			waveData[79].spawnMaxLevel = new int[] {5,10, 10}; 
			waveData[79].spawnChances = new int[] {2,2, 1 };
			waveData[79].spawnCounts = new int[] {2, 2 , 1}; 
		waveData[79].staticIDS =  new int[] { 0,1} ; 
		waveData[79].staticChances =  new int[] { 1, 1}; 
		
		//2nd reborn levels
		{
			waveData[80].SetSpawnControl(40,3,0.25f, 2f);
			
			// Indexes 80 and 81 write no spawnMinLevel or spawnMaxLevel. The level arrays the
			// debug pass compares for them are WaveDef's defaults.
			waveData[80].spawnIDS = new int[] {16,18,17,19 };
			waveData[80].spawnChances = new int[] {2,3,4,3};
			waveData[80].spawnCounts = new int[] {2, 4 }; 
			
			
			waveData[80].staticIDS =  new int[] {49,50,35}; 
			waveData[80].staticChances =  new int[] { 5 , 4 , 1}; 
		}
		
		
		{
			waveData[81].SetSpawnControl(40,3,0.25f, 2f);
			
			// Index 81 keeps index 80's static lists but has a two-ID spawn list, with ID 19 given
			// chance 5 against 2.
			waveData[81].spawnIDS = new int[] {18,19 };
			waveData[81].spawnChances = new int[] {2,5  };
			waveData[81].spawnCounts = new int[] {1, 4 }; 
			
			
			waveData[81].staticIDS =  new int[] {49,50,35}; 
			waveData[81].staticChances =  new int[] { 5 , 4 , 1}; 
		}
		
		

		waveData[82].SetSpawnControl(30,2,0.25f, 2f);
		
		// Six spawn IDs match six chances, six level pairs and six spawnCounts values.
		waveData[82].spawnIDS = new int[] {3,10,40,55, 6,7 };
		waveData[82].spawnMinLevel = new int[] {16,15,16,18, 14,15 };
		waveData[82].spawnMaxLevel = new int[] {18,17,18,20, 16, 17 };
		waveData[82].spawnChances = new int[] {2,1,3,1, 2, 1 };
		waveData[82].spawnCounts = new int[] {1, 2,2 , 1, 2, 2 }; 
		// Statics for indexes 82 to 88 list 0 before 44, the reverse of the earlier order. The
		// order matters only for pairing with staticChances, which are 1 and 1 here.
		waveData[82].staticIDS =  new int[] {0,44}; 
		waveData[82].staticChances =  new int[] { 1 , 1}; 
		

		
		
		waveData[83].SetSpawnControl(20,2,0.25f , 2f);
		
		waveData[83].spawnIDS = new int[] {3,5,2 };
		waveData[83].spawnMinLevel = new int[] {16,14,16 };
		waveData[83].spawnMaxLevel = new int[] {18,16,18 };
		waveData[83].spawnChances = new int[] {1,2,1};
		// Three counts match three IDs: 2 for ID 3, then 1 and 1.
		waveData[83].spawnCounts = new int[] {2, 1, 1 }; 
		waveData[83].staticIDS =  new int[] {0,44}; 
		waveData[83].staticChances =  new int[] { 1 , 1}; 


		waveData[84].SetSpawnControl(20,2,0.25f , 2f);
		
		waveData[84].spawnIDS = new int[] {6,10,40,55, 7};
		waveData[84].spawnMinLevel = new int[] {16,15,16,18,14};
		waveData[84].spawnMaxLevel = new int[] {18,17,18,20,16};
		waveData[84].spawnChances = new int[] {2,2,1,1,1};
		waveData[84].spawnCounts = new int[] {1, 2, 1,1,1}; 
		waveData[84].staticIDS =  new int[] {0,44}; 
		waveData[84].staticChances =  new int[] { 1, 1}; 
		

		waveData[85].SetSpawnControl(20,3,0.25f , 2f);
		
		waveData[85].spawnIDS = new int[] {3,5 };
		waveData[85].spawnMinLevel = new int[] {16,15 };
		waveData[85].spawnMaxLevel = new int[] {18,17 };
		waveData[85].spawnChances = new int[] {1,2};
		waveData[85].spawnCounts = new int[] { 1, 1}; 
		waveData[85].staticIDS =  new int[] { 0,44}; 
		waveData[85].staticChances =  new int[] { 1, 1}; 
		

		waveData[86].SetSpawnControl(30,2.5f,0.25f, 2f);
		
		waveData[86].spawnIDS = new int[] {10,40 };
		waveData[86].spawnMinLevel = new int[] { 15,15  };
		waveData[86].spawnMaxLevel = new int[] {17,17 };
		waveData[86].spawnChances = new int[] { 2,2};
		waveData[86].spawnCounts = new int[] { 2,2 }; 
		waveData[86].staticIDS =  new int[] { 0,44}; 
		waveData[86].staticChances =  new int[] { 1 , 1}; 

		
		
		
		waveData[87].SetSpawnControl(30,2.5f,0.25f, 2f);
		
		waveData[87].spawnIDS = new int[] {3,5,10,40};
		waveData[87].spawnMinLevel = new int[] { 16,15,16,15};
		waveData[87].spawnMaxLevel = new int[] {18,17,18,17 };
		waveData[87].spawnChances = new int[] {2,2,1,1};
		// Four counts for four IDs. ID 40 gets 3, the largest.
		waveData[87].spawnCounts = new int[] {2, 2, 1, 3 }; 
		waveData[87].staticIDS =  new int[] {0,44}; 
		waveData[87].staticChances =  new int[] { 1, 1}; 

		
		waveData[88].SetSpawnControl(30,3,0.25f , 2f);
		
		// Spawn ID 57 appears only in this entry. ID 56 appears here and again at index 95.
		waveData[88].spawnIDS = new int[] {56,57 };
		waveData[88].spawnMinLevel = new int[] { 18,18  };
		waveData[88].spawnMaxLevel = new int[] {19,19 };
		waveData[88].spawnChances = new int[] {2,2};
		waveData[88].spawnCounts = new int[] {2, 2 }; 
		waveData[88].staticIDS =  new int[] {0,44}; 
		waveData[88].staticChances =  new int[] { 1, 1}; 
		
		
		
		
		waveData[89].SetSpawnControl(20,2,0.25f, 2f);
		waveData[89].spawnIDS = new int[] {10,40 };
		waveData[89].spawnMinLevel = new int[] { 30,29 };
		waveData[89].spawnMaxLevel = new int[] {32,31 };
		waveData[89].spawnChances = new int[] { 1,2};
		waveData[89].spawnCounts = new int[] { 1,1 }; 
		// Indexes 89 to 95 return to statics led by 45 and 43. The third ID and the chances vary
		// between entries.
		waveData[89].staticIDS =  new int[] { 45,43,46}; 
		waveData[89].staticChances =  new int[] { 4 , 2, 1}; 

		
		
		
		waveData[90].SetSpawnControl(20,2,0.25f, 2f);
		waveData[90].spawnIDS = new int[] {7,9,10 };
		waveData[90].spawnMinLevel = new int[] {31,32,30}; 
		waveData[90].spawnMaxLevel = new int[] {33,34,32}; 
		waveData[90].spawnChances = new int[] { 1,2,1};
		waveData[90].spawnCounts = new int[] { 2,1,1 }; 
		waveData[90].staticIDS =  new int[] { 45,43,46}; 
		waveData[90].staticChances =  new int[] { 5 , 1, 1}; 


		waveData[91].SetSpawnControl(30,2.5f,0.25f, 2f);
		
		// Spawn ID 12 is listed twice with identical ranges, chances and counts.
		waveData[91].spawnIDS = new int[] {12,12 };
		waveData[91].spawnMinLevel = new int[] {31,31}; 
		waveData[91].spawnMaxLevel = new int[] {33,33}; 
		waveData[91].spawnChances = new int[] { 2,2 };
		waveData[91].spawnCounts = new int[] { 2,2 }; 
		waveData[91].staticIDS =  new int[] { 45,43,46}; 
		waveData[91].staticChances =  new int[] { 4 , 2, 1}; 
		
		
		
		
		waveData[92].SetSpawnControl(30,2.5f,0.25f, 2f);
		
		waveData[92].spawnIDS = new int[] {7,9,10,13,12 };
		waveData[92].spawnMinLevel = new int[] {31,32,31,31,32 }; 
		waveData[92].spawnMaxLevel = new int[] {33,34,33,33,34 }; 
		waveData[92].spawnChances = new int[] {2,2,1,1,1};
		waveData[92].spawnCounts = new int[] {1,2,1,3,2 }; 
		waveData[92].staticIDS =  new int[] { 45,43,46}; 
		waveData[92].staticChances =  new int[] { 5 , 1, 1}; 


		waveData[93].SetSpawnControl(30,3,0.25f, 2f);
		
		// ID 12 sits at the first and third positions, with 41 between them.
		waveData[93].spawnIDS = new int[] {12,41,12 };
		waveData[93].spawnMinLevel = new int[] {31,32,31}; 
		waveData[93].spawnMaxLevel = new int[] {33,34,33}; 
		waveData[93].spawnChances = new int[] { 2,1,2 };
		waveData[93].spawnCounts = new int[] { 2,1,2 }; 
		waveData[93].staticIDS =  new int[] { 45,43,46}; 
		waveData[93].staticChances =  new int[] { 4 , 2, 1}; 


		waveData[94].SetSpawnControl(20,2,0.25f, 2f);
		waveData[94].spawnIDS = new int[] {7,9,10,12,11 };
		waveData[94].spawnMinLevel = new int[] {31,32,31,32,33 }; 
		waveData[94].spawnMaxLevel = new int[] {33,34,33,34,35 }; 
		waveData[94].spawnChances = new int[] {2,2,1,1,1};
		waveData[94].spawnCounts = new int[] { 1,2,1,1,1 }; 
		waveData[94].staticIDS =  new int[] { 45,43,46}; 
		waveData[94].staticChances =  new int[] { 5 , 2, 1}; 

		
		
		waveData[95].SetSpawnControl(30,2,0.25f, 2f);
		
		// IDs 58 and 59 appear nowhere else in the table. The statics use 36 where nearby entries
		// use 46 or 35.
		waveData[95].spawnIDS = new int[] {7,58,56,12,59,13 };
		waveData[95].spawnMinLevel = new int[] {31,33,30,32,34,31 }; 
		waveData[95].spawnMaxLevel = new int[] {33,35,32,34,36,33 }; 
		waveData[95].spawnChances = new int[] {1,1,1,2,2,1 };
		waveData[95].spawnCounts = new int[] {1,1,1,2,2,1 }; 
		waveData[95].staticIDS =  new int[] { 45,43,36}; 
		waveData[95].staticChances =  new int[] { 3 , 2, 1}; 

		
		waveData[96].SetSpawnControl(20,2,0.25f, 2f);
		
		waveData[96].spawnIDS = new int[] {10,13 };
		waveData[96].spawnMinLevel = new int[] {32,35}; 
		waveData[96].spawnMaxLevel = new int[] {34,37}; 
		waveData[96].spawnChances = new int[] { 1,2  };
		waveData[96].spawnCounts = new int[] { 1,1 }; 
		// Indexes 96 to 102 all use statics 47, 48 and 35, and only the chances change.
		waveData[96].staticIDS =  new int[] { 47,48,35}; 
		waveData[96].staticChances =  new int[] { 4 , 2, 1}; 

		
		
		
		waveData[97].SetSpawnControl(20,2,0.25f , 2f);
		
		waveData[97].spawnIDS = new int[] {7,13,10 };
		waveData[97].spawnMinLevel = new int[] {35,35,32}; 
		waveData[97].spawnMaxLevel = new int[] {37,37,34}; 
		waveData[97].spawnChances = new int[] { 1,2,1};
		waveData[97].spawnCounts = new int[] { 2,1,1 }; 
		waveData[97].staticIDS =  new int[] { 47,48,35}; 
		waveData[97].staticChances =  new int[] { 5 , 1, 1}; 

		
		
		
		waveData[98].SetSpawnControl(30,2.5f,0.25f, 2f);
		
		waveData[98].spawnIDS = new int[] {12,14 };
		waveData[98].spawnMinLevel = new int[] {34,35}; 
		waveData[98].spawnMaxLevel = new int[] {36,37}; 
		waveData[98].spawnChances = new int[] { 2,2 };
		waveData[98].spawnCounts = new int[] { 2,2 }; 
		waveData[98].staticIDS =  new int[] { 47,48,35}; 
		waveData[98].staticChances =  new int[] { 4 , 2, 1}; 
		
		
		
		waveData[99].SetSpawnControl(30,2.5f,0.25f , 2f);
		
		waveData[99].spawnIDS = new int[] {7,15,10,13,12 };
		waveData[99].spawnMinLevel = new int[] {35,34,32,35,34 }; 
		waveData[99].spawnMaxLevel = new int[] {37,36,34,37,36 }; 
		waveData[99].spawnChances = new int[] {2,2,1,1,1};
		waveData[99].spawnCounts = new int[] {1,2,1,3,2 }; 
		waveData[99].staticIDS =  new int[] { 47,48,35}; 
		waveData[99].staticChances =  new int[] { 5 , 1, 1}; 
		
		
		
		
		waveData[100].SetSpawnControl(30,3,0.25f , 2f);
		
		// Spawn ID 60 appears only in indexes 100 to 102, and 61 only in 101 and 102.
		waveData[100].spawnIDS = new int[] {60,14 };
		waveData[100].spawnMinLevel = new int[] {36,35}; 
		waveData[100].spawnMaxLevel = new int[] {38,37}; 
		waveData[100].spawnChances = new int[] { 2,2  };
		waveData[100].spawnCounts = new int[] { 2,2 }; 
		waveData[100].staticIDS =  new int[] { 47,48,35}; 
		waveData[100].staticChances =  new int[] { 4 , 2, 1}; 

		
		
		waveData[101].SetSpawnControl(20,2,0.25f, 2f);
		waveData[101].spawnIDS = new int[] {60,61,14,15 };
		waveData[101].spawnMinLevel = new int[] {36,33,35,33}; 
		waveData[101].spawnMaxLevel = new int[] {38,35,37,35}; 
		waveData[101].spawnChances = new int[] { 2,1,1,1 };
		waveData[101].spawnCounts = new int[] { 2,1,1,1 }; 
		waveData[101].staticIDS =  new int[] { 47,48,35}; 
		waveData[101].staticChances =  new int[] { 5 , 2, 1}; 
		
		
		
		
		waveData[102].SetSpawnControl(30,2,0.25f, 2f);		
		// Six IDs with matching chances, levels and counts. IDs 60 and 15 carry the larger chance
		// and count of 2.
		waveData[102].spawnIDS = new int[] {7,61,14,60,15,13 };
		waveData[102].spawnMinLevel = new int[] {35,33,35,36,33,35 }; 
		waveData[102].spawnMaxLevel = new int[] {37,35,37,38,35,37 }; 
		waveData[102].spawnChances = new int[] {1,1,1,2,2,1};
		waveData[102].spawnCounts = new int[] {1,1,1,2,2,1 }; 
		waveData[102].staticIDS =  new int[] { 47,48,35}; 
		waveData[102].staticChances =  new int[] { 3 , 2, 1}; 
		
		}
		}
		
		
		// Validation runs only when GameDetails.isDebug is true. It reports through Debug.LogError
		// instead of halting, so a flagged entry still stays in waveData. It does not examine
		// spawnCounts or the static arrays.
		if (GameDetails.isDebug)
		{
			for(int i = 0; i < waveData.Length; i++)
			{
				// Every index from 0 to 102 is visited, including the unconfigured 8 and 73 and
				// the special 0, 9, 31 and 32.
				WaveDef wdef = waveData[i];
				// Only spawnIDS and spawnChances are compared. A mismatch is logged and the loop
				// goes on to the level checks for the same entry.
				if (wdef.spawnIDS.Length != wdef.spawnChances.Length)
				{
					Debug.LogError("[WaveData]: Spawn id/chance array length mis-match at index: " + i + " They should have the same length!");
				}

				// If min and max lengths differ, the entry is logged and skipped with continue.
				// The loop below reads spawnMaxLevel at positions taken from spawnMinLevel, which
				// would run past the end of a shorter max array.
				if (wdef.spawnMinLevel.Length != wdef.spawnMaxLevel.Length)
				{
					Debug.LogError("[WaveData]: min/max level array length mis-match at index: " + i + " They should have the same length!");
					continue;
				}

				// This runs only when the lengths are equal, so spawnMaxLevel[m] is always in
				// range.
				for(int m = 0; m < wdef.spawnMinLevel.Length; m++)
				{
					// The test is strict, so min equal to max passes: index 1's 10 and 10 logs
					// nothing. Each failing position logs its own message, so one entry can log
					// several times.
					if (wdef.spawnMinLevel[m] > wdef.spawnMaxLevel[m])
					{
						Debug.LogError("[WaveData]: a min level was greater than max at index: " + i + " Please make sure that mins is always less than or equal to max");
					}
				}

			}
		}

	}

	
	
}
