/*
 * Builds the 25 pet charm definitions, each at the slot equal to its id, as five blocks of five,
 * one block per pet as the comments mark. Within every block the fourth argument climbs 500, 1000,
 * 2000, 3000, 5000 and the fifth runs from 1 to 5. The sixth argument is negative exactly where
 * the text says the pet acts sooner, and it equals minus the seconds named. The float array
 * carries the other effects.
 */
using UnityEngine;

public class PetCharmData
{
	/// <summary>
	/// Slot index equals the charm id. Pet p owns charms p * 5 to p * 5 + 4; values add to the
	/// pet's values0 to values3.
	/// </summary>
	public PetCharmDef[] petCharmData = new PetCharmDef[25];

	public PetCharmData()
	{
		// Fairy
		petCharmData[0] = new PetCharmDef(0, "Swift Charm", "The Fairy acts 1s sooner.", 500, 1, -1, new float[] {0, 0, 0, 0});
		// The healing charms raise values1 and values2 together, by 1 here and by 2 in the next
		// charm.
		petCharmData[1] = new PetCharmDef(1, "Healing Charm", "Heals 1 more.", 1000, 2, 0, new float[] {0, 1, 1, 0});
		petCharmData[2] = new PetCharmDef(2, "Greater Healing Charm", "Heals 2 more.", 2000, 3, 0, new float[] {0, 2, 2, 0});
		petCharmData[3] = new PetCharmDef(3, "Purity Charm", "Also cures an ailment.", 3000, 4, 0, new float[] {0, 0, 0, 1});
		petCharmData[4] = new PetCharmDef(4, "Quick Wings", "The Fairy acts 2s sooner.", 5000, 5, -2, new float[] {0, 0, 0, 0});
		// Owl
		petCharmData[5] = new PetCharmDef(5, "Swift Charm", "The Owl acts 1s sooner.", 500, 1, -1, new float[] {0, 0, 0, 0});
		// All of the Owl's charms change only the sixth argument, from -1 down to -3, and leave
		// the array all zero.
		petCharmData[6] = new PetCharmDef(6, "Feather Charm", "The Owl acts 1s sooner.", 1000, 2, -1, new float[] {0, 0, 0, 0});
		petCharmData[7] = new PetCharmDef(7, "Wise Charm", "The Owl acts 2s sooner.", 2000, 3, -2, new float[] {0, 0, 0, 0});
		petCharmData[8] = new PetCharmDef(8, "Night Charm", "The Owl acts 2s sooner.", 3000, 4, -2, new float[] {0, 0, 0, 0});
		petCharmData[9] = new PetCharmDef(9, "Quick Wings", "The Owl acts 3s sooner.", 5000, 5, -3, new float[] {0, 0, 0, 0});
		// Bear
		petCharmData[10] = new PetCharmDef(10, "Swift Charm", "The Bear acts 1s sooner.", 500, 1, -1, new float[] {0, 0, 0, 0});
		petCharmData[11] = new PetCharmDef(11, "Claw Charm", "Smashes for 3 more.", 1000, 2, 0, new float[] {0, 0, 3, 0});
		petCharmData[12] = new PetCharmDef(12, "Mighty Claw Charm", "Smashes for 6 more.", 2000, 3, 0, new float[] {0, 0, 6, 0});
		// 0.2f is the only fractional bonus in the table.
		petCharmData[13] = new PetCharmDef(13, "Big Paw Charm", "A bigger smash.", 3000, 4, 0, new float[] {0, 0, 0, 0.2f});
		petCharmData[14] = new PetCharmDef(14, "Fury Charm", "The Bear acts 2s sooner.", 5000, 5, -2, new float[] {0, 0, 0, 0});
		// Dragon
		petCharmData[15] = new PetCharmDef(15, "Swift Charm", "The Dragon acts 1s sooner.", 500, 1, -1, new float[] {0, 0, 0, 0});
		petCharmData[16] = new PetCharmDef(16, "Flame Charm", "Fireballs deal 2 more.", 1000, 2, 0, new float[] {0, 0, 0, 2});
		petCharmData[17] = new PetCharmDef(17, "Blaze Charm", "Fireballs deal 4 more.", 2000, 3, 0, new float[] {0, 0, 0, 4});
		petCharmData[18] = new PetCharmDef(18, "Inferno Charm", "Fireballs deal 6 more.", 3000, 4, 0, new float[] {0, 0, 0, 6});
		petCharmData[19] = new PetCharmDef(19, "Quick Wings", "The Dragon acts 2s sooner.", 5000, 5, -2, new float[] {0, 0, 0, 0});
		// Ghost
		petCharmData[20] = new PetCharmDef(20, "Swift Charm", "The Ghost acts 1s sooner.", 500, 1, -1, new float[] {0, 0, 0, 0});
		// The Ghost's bonuses are split: values1 takes 2 and then 4 for spirit damage, and values2
		// takes 1 for the extra spirit.
		petCharmData[21] = new PetCharmDef(21, "Haunt Charm", "Spirits deal 2 more.", 1000, 2, 0, new float[] {0, 2, 0, 0});
		petCharmData[22] = new PetCharmDef(22, "Wail Charm", "Spirits deal 4 more.", 2000, 3, 0, new float[] {0, 4, 0, 0});
		petCharmData[23] = new PetCharmDef(23, "Legion Charm", "One more spirit.", 3000, 4, 0, new float[] {0, 0, 1, 0});
		petCharmData[24] = new PetCharmDef(24, "Dread Charm", "The Ghost acts 2s sooner.", 5000, 5, -2, new float[] {0, 0, 0, 0});
	}
}
