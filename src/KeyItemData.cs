/*
 * Builds the fixed catalogue of twenty key items, each stored at the slot that equals its id, and
 * a display-ordered list drawn from it. The constructor first creates every KeyItemDef. It then
 * sets the extra fields a few items need (canToggle, shouldShowTip, sortVal, attribs). Only after
 * that does it build keyItemsSorted, so the list sees the finished settings. Attrib supplies the
 * one-attribute bonus arrays that the toggleable stat items carry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class KeyItemData
{
	/// <summary>
	/// Slot index equals the key item id (E.KeyItems names some). Ids 7, 8 and 9 are the
	/// requireKeyItem of the three bonuses in BonusData; 4, 5 and 10 are granted by the matching
	/// purchases, 2 by the first epic coin and 19 at the legend level (Game.CheckKeyItems).
	/// </summary>
	public KeyItemDef[] keyItemData = new KeyItemDef[20];
	/// <summary>
	/// The enabled key items in the order the inventory lists them: by sortVal, then id.
	/// </summary>
	public List<KeyItemDef> keyItemsSorted;

	/// <summary>
	/// Every slot from 0 to 19 is filled, and each id argument matches its slot. The query at the
	/// end reads k.enabled on every element, so a slot left null after enlarging the array would
	/// throw a NullReferenceException during construction.
	/// </summary>
	public KeyItemData()
	{
		// values: the item's value at each level, from level 0 (not found).
		keyItemData[0] = new KeyItemDef(0, "Epic Wallet", "Holds up to [value] epic coins.", "Found in Hero mode.",
										new float[] {0, 100, 250, 500, 1000}, new int[] {0, 5000, 15000, 40000});
		// The wallet is the only item with several levels: five values for levels 0 to 4 against
		// four int entries. Every other item pairs {0, 1} with a single int entry, so here the int
		// array is always one entry shorter than the values array.
		keyItemData[0].upgradeText = "Holds up to [value] epic coins.";
		keyItemData[1] = new KeyItemDef(1, "Leash", "Lets a pet join you.", "Found on your travels.", new float[] {0, 1}, new int[] {0});
		keyItemData[2] = new KeyItemDef(2, "Merchant's Seal", "Lets you buy with epic coins.", "Given by a knight, or earn your first epic coin.", new float[] {0, 1}, new int[] {0});
		keyItemData[3] = new KeyItemDef(3, "Whistle", "Your pet acts only when you call it.", "Found after finishing a loop.", new float[] {0, 1}, new int[] {0});
		keyItemData[3].canToggle = true;
		keyItemData[4] = new KeyItemDef(4, "Scroll of Wisdom", "Double xp from everything.", "Buy Double XP in the shop.", new float[] {0, 1}, new int[] {0});
		// The three items bought in the shop (4, 5 and 10) all turn shouldShowTip off and take
		// sortVal 2.
		keyItemData[4].shouldShowTip = false;
		keyItemData[4].sortVal = 2;
		keyItemData[5] = new KeyItemDef(5, "Quiet Charm", "No more ads.", "Buy Remove Ads in the shop.", new float[] {0, 1}, new int[] {0});
		keyItemData[5].shouldShowTip = false;
		keyItemData[5].sortVal = 2;
		// The items sold by a merchant (6, 11, 13, 15 to 18) carry a nonzero int entry from 2000
		// to 5000 and can all be toggled. Found or granted items carry 0.
		keyItemData[6] = new KeyItemDef(6, "Spell Tome", "Spells can go one level higher.", "Sold by a merchant.", new float[] {0, 1}, new int[] {5000});
		keyItemData[6].canToggle = true;
		keyItemData[7] = new KeyItemDef(7, "Gladiator's Coin", "Your gear gives a fighting bonus.", "Found on your travels.", new float[] {0, 1}, new int[] {0});
		keyItemData[8] = new KeyItemDef(8, "Sorcerer's Mark", "Your spells give a magic bonus.", "Found on your travels.", new float[] {0, 1}, new int[] {0});
		keyItemData[9] = new KeyItemDef(9, "Wanderer's Trinket", "Daily journeys give a stamina bonus.", "Found on your travels.", new float[] {0, 1}, new int[] {0});
		keyItemData[10] = new KeyItemDef(10, "Golden Purse", "Double epic coins.", "Buy the Epic Coin Doubler in the shop.", new float[] {0, 1}, new int[] {0});
		keyItemData[10].shouldShowTip = false;
		keyItemData[10].sortVal = 2;
		keyItemData[11] = new KeyItemDef(11, "Spyglass", "Shows tips about each place on the map.", "Sold by a merchant.", new float[] {0, 1}, new int[] {2000});
		keyItemData[11].canToggle = true;
		keyItemData[12] = new KeyItemDef(12, "Ticket Pouch", "Lets you carry challenge tickets.", "Found on the world map.", new float[] {0, 1}, new int[] {0});
		keyItemData[13] = new KeyItemDef(13, "Lucky Clover", "+10 luck while on.", "Sold by a merchant.", new float[] {0, 1}, new int[] {2000});
		keyItemData[13].canToggle = true;
		// Each stat item (13, 15 to 18) gets its own Attrib array with a single nonzero entry;
		// here it is 10 at the Luck index.
		keyItemData[13].attribs = Attrib(E.Attribs.Luck, 10);
		keyItemData[13].sortVal = 1;
		keyItemData[14] = new KeyItemDef(14, "World Map", "Opens the world map.", "Found on your travels.", new float[] {0, 1}, new int[] {0});
		keyItemData[15] = new KeyItemDef(15, "Iron Heart", "+10 max HP while on.", "Sold by a merchant.", new float[] {0, 1}, new int[] {3000});
		keyItemData[15].canToggle = true;
		keyItemData[15].attribs = Attrib(E.Attribs.MaxHP, 10);
		keyItemData[15].sortVal = 1;
		keyItemData[16] = new KeyItemDef(16, "Mana Crystal", "+10 max mana while on.", "Sold by a merchant.", new float[] {0, 1}, new int[] {3000});
		keyItemData[16].canToggle = true;
		keyItemData[16].attribs = Attrib(E.Attribs.MaxMana, 10);
		keyItemData[16].sortVal = 1;
		keyItemData[17] = new KeyItemDef(17, "Swift Feather", "+3 dodge while on.", "Sold by a merchant.", new float[] {0, 1}, new int[] {4000});
		keyItemData[17].canToggle = true;
		keyItemData[17].attribs = Attrib(E.Attribs.Dodge, 3);
		keyItemData[17].sortVal = 1;
		keyItemData[18] = new KeyItemDef(18, "Sharp Stone", "+2 damage while on.", "Sold by a merchant.", new float[] {0, 1}, new int[] {4000});
		keyItemData[18].canToggle = true;
		keyItemData[18].attribs = Attrib(E.Attribs.Damage, 2);
		keyItemData[18].sortVal = 1;
		keyItemData[19] = new KeyItemDef(19, "Legend's Crown", "You can become a Legend.", "Reach the legend level.", new float[] {0, 1}, new int[] {0});

		// Runs once, after all fields are set, and ToList takes a snapshot, so later changes to
		// enabled or sortVal do not reorder it. OrderBy keeps ties stable and ThenBy orders them
		// by id. The sortVal 1 items therefore keep the relative order 13, 15, 16, 17, 18, all
		// ahead of 4, 5 and 10 at sortVal 2.
		keyItemsSorted = keyItemData.Where(k => k.enabled).OrderBy(k => k.sortVal).ThenBy(k => k.id).ToList();
	}

	/// <summary>
	/// A bonus array, indexed by E.Attribs, with the one attribute set.
	/// </summary>
	private static float[] Attrib(E.Attribs attrib, float value)
	{
		// Sized (int)E.Attribs.None + 1 so that every index up to None fits; the other entries
		// stay 0 from the array's default. Each call makes a new array, so no two items share one.
		// For example, Attrib(E.Attribs.Damage, 2) is all zeros except 2 at the Damage index.
		float[] attribs = new float[(int)E.Attribs.None + 1];
		attribs[(int)attrib] = value;
		return attribs;
	}
}
