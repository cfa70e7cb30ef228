using UnityEngine;

public class PetData
{
	/// <summary>
	/// Slot index equals the pet id (the pet prefab's petDefID). Each pet has five levels and the
	/// five charms p * 5 to p * 5 + 4 in PetCharmData.
	/// </summary>
	public PetDef[] petData = new PetDef[5];

	public PetData()
	{
		int[] upgradeCost = new int[] {10, 20, 35, 50, 75};
		int[] xpLevels = new int[] {50, 120, 250, 500};

		// PetFairy: heals a random amount from values1 to values2; cleanses one ailment when
		// values3 is above 0.
		petData[0] = new PetDef();
		petData[0].id = 0;
		petData[0].name = "Fairy";
		petData[0].desc = "Heals you now and then.";
		petData[0].cost = 1000;
		petData[0].reqLevel = 3;
		petData[0].effectTimes = new float[] {12, 11, 10, 9, 8};
		petData[0].values0 = new float[] {0, 0, 0, 0, 0};
		petData[0].values1 = new float[] {1, 2, 3, 4, 5};
		petData[0].values2 = new float[] {3, 4, 5, 6, 8};
		petData[0].values3 = new float[] {0, 0, 0, 1, 1};
		petData[0].upgradeText = new string[] {"Heals more", "Heals more", "Cures an ailment", "Heals faster"};

		// PetOwl: casts one of your spells at random, and gives Int while equipped.
		petData[1] = new PetDef();
		petData[1].id = 1;
		petData[1].name = "Owl";
		petData[1].desc = "Casts one of your spells. +5 Int.";
		petData[1].cost = 2000;
		petData[1].reqLevel = 5;
		petData[1].effectTimes = new float[] {20, 18, 16, 14, 12};
		petData[1].values0 = new float[] {0, 0, 0, 0, 0};
		petData[1].values1 = new float[] {0, 0, 0, 0, 0};
		petData[1].values2 = new float[] {0, 0, 0, 0, 0};
		petData[1].values3 = new float[] {0, 0, 0, 0, 0};
		petData[1].upgradeText = new string[] {"Casts faster", "Casts faster", "Casts faster", "Casts faster"};
		petData[1].attribs = new float[(int)E.Attribs.None + 1];
		petData[1].attribs[(int)E.Attribs.Int] = 5;

		// PetBear: smashes the enemies near it for values2 damage over a values3 sized area.
		petData[2] = new PetDef();
		petData[2].id = 2;
		petData[2].name = "Bear";
		petData[2].desc = "Smashes nearby monsters.";
		petData[2].cost = 1500;
		petData[2].reqLevel = 4;
		petData[2].effectTimes = new float[] {10, 9, 8, 7, 6};
		petData[2].values0 = new float[] {0, 0, 0, 0, 0};
		petData[2].values1 = new float[] {0, 0, 0, 0, 0};
		petData[2].values2 = new float[] {5, 8, 12, 16, 20};
		petData[2].values3 = new float[] {1, 1.1f, 1.2f, 1.3f, 1.5f};
		petData[2].upgradeText = new string[] {"More damage", "More damage", "Bigger smash", "More damage"};

		// PetDragon: three fireballs of values3 damage that burn.
		petData[3] = new PetDef();
		petData[3].id = 3;
		petData[3].name = "Dragon";
		petData[3].desc = "Breathes fireballs.";
		petData[3].cost = 3000;
		petData[3].reqLevel = 8;
		petData[3].effectTimes = new float[] {8, 7.5f, 7, 6.5f, 6};
		petData[3].values0 = new float[] {0, 0, 0, 0, 0};
		petData[3].values1 = new float[] {0, 0, 0, 0, 0};
		petData[3].values2 = new float[] {0, 0, 0, 0, 0};
		petData[3].values3 = new float[] {4, 6, 8, 10, 12};
		petData[3].upgradeText = new string[] {"Hotter fire", "Hotter fire", "Hotter fire", "Hotter fire"};

		// PetGhost: values2 spirits, each dealing values1 damage. Behind special unlock 2.
		petData[4] = new PetDef();
		petData[4].id = 4;
		petData[4].name = "Ghost";
		petData[4].desc = "Sends spirits at monsters.";
		petData[4].cost = 2500;
		petData[4].reqLevel = 1;
		petData[4].specialUnlockID = 2;
		petData[4].effectTimes = new float[] {9, 8.5f, 8, 7.5f, 7};
		petData[4].values0 = new float[] {0, 0, 0, 0, 0};
		petData[4].values1 = new float[] {5, 7, 9, 11, 13};
		petData[4].values2 = new float[] {1, 1, 2, 2, 3};
		petData[4].values3 = new float[] {0, 0, 0, 0, 0};
		petData[4].upgradeText = new string[] {"More damage", "More spirits", "More damage", "More spirits"};

		for (int i = 0; i < petData.Length; i++)
		{
			petData[i].upgradeCost = upgradeCost;
			petData[i].xpLevels = xpLevels;
			petData[i].charmIds = new int[] {i * 5, i * 5 + 1, i * 5 + 2, i * 5 + 3, i * 5 + 4};
		}
	}
}
