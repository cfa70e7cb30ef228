/*
 * Builds 22 EventDef entries, each taking its slot index, a DialogDef index, a string key, a flag
 * that is true in every entry, and the contents granted. Each EventContents takes a kind, an id (0
 * for gold) and a quantity, and the bracketed line in the matching dialog repeats that reward. The
 * optional fields reqLoops, reqGameMode and reqEvents are assigned after construction on a few
 * entries only.
 */
using UnityEngine;

public class EventData
{
	/// <summary>
	/// All 22 slots are filled; adding an entry means raising this size.
	/// </summary>
	public EventDef[] eventData = new EventDef[22];
	
	public EventData()
	{
		// Item 20 with quantity 5 matches dialog 11's five bombs, so edit both together.
		eventData[0] = new EventDef(0, 11, "EventItem_Hero", true, new EventContents[] {new EventContents(E.EventContents.Item, 20, 5)});
		eventData[1] = new EventDef(1, 12, "EventItem_Mage", true, new EventContents[] {new EventContents(E.EventContents.Spell, 1, 1)});
		eventData[2] = new EventDef(2, 13, "EventItem_Hero", true, new EventContents[] {new EventContents(E.EventContents.Item, 4, 1)});
		eventData[3] = new EventDef(3, 9, "EventItem_Mage", true, new EventContents[] {new EventContents(E.EventContents.Spell, 3, 1)});
		// Gold puts the amount, 5000, in the third argument, matching dialog 14.
		eventData[4] = new EventDef(4, 14, "EventItem_Hero", true, new EventContents[] {new EventContents(E.EventContents.Gold, 0, 5000)});
		eventData[5] = new EventDef(5, 8, "EventItem_Hero", true, new EventContents[] {new EventContents(E.EventContents.Item, 11, 1)});
		eventData[6] = new EventDef(6, 10, "EventItem_Knight", true, new EventContents[] {new EventContents(E.EventContents.Gold, 0, 10000)});
		eventData[7] = new EventDef(7, 16, "EventItem_KeyItemLeash", true, new EventContents[] { new EventContents(E.EventContents.KeyItem, 1, 1)});
		eventData[8] = new EventDef(8, 17, "EventItem_KeyItemWhistle", true, new EventContents[] { new EventContents(E.EventContents.KeyItem, 3, 1)});
		// The only entry that sets reqLoops.
		eventData[8].reqLoops = 1;
		eventData[9] = new EventDef(9, 18, "EventItem_Knight", true, new EventContents[] { new EventContents(E.EventContents.KeyItem, 2, 1)});
		eventData[10] = new EventDef(10, 19, "EventItem_KeyItemEpicWallet", true, new EventContents[] { new EventContents(E.EventContents.KeyItem, 0, 1)});
		eventData[10].reqGameMode = E.GameModes.Hero;
		// Key items 7 and 8 here, and 9 in slot 14, are the three requireKeyItem values in
		// BonusData.
		eventData[11] = new EventDef(11, 20, "EventItem_KeyItemGladiatorsCoin", true, new EventContents[] { new EventContents(E.EventContents.KeyItem, 7, 1)});
		eventData[12] = new EventDef(12, 21, "EventItem_KeyItemSorcerersMark", true, new EventContents[] { new EventContents(E.EventContents.KeyItem, 8, 1)});
		// Null contents rather than an empty array, so any reader of contents must handle null.
		eventData[13] = new EventDef(13, 22, "EventItem_Note", true, null);
		eventData[13].reqGameMode = E.GameModes.Hero;
		eventData[14] = new EventDef(14, 24, "EventItem_KeyItemWanderersTrinket", true, 
									new EventContents[] { new EventContents(E.EventContents.KeyItem, 9, 1)});
		// Events 0 and 1 are named by their slot indices in this table.
		eventData[14].reqEvents = new int[] { 0, 1};
		// Slots 15 to 21 each grant exactly one item or key item beside dialog entries 25 to 31.
		eventData[15] = new EventDef(15, 25, "EventItem_Note", true,
									 new EventContents[] { new EventContents(E.EventContents.Item, 0, 1)});
		eventData[16] = new EventDef(16, 26, "EventItem_Note", true,
									new EventContents[] { new EventContents(E.EventContents.Item, 30, 1)});
		eventData[17] = new EventDef(17, 27, "EventItem_KeyItemWorldMap", true, 
									 new EventContents[] {new EventContents(E.EventContents.KeyItem, 14, 1)});
		eventData[18] = new EventDef(18, 28, "EventItem_Note", true,
									 new EventContents[] {new EventContents(E.EventContents.Item, 3, 1)});
		eventData[19] = new EventDef(19, 29, "EventItem_Note", true,
									 new EventContents[] {new EventContents(E.EventContents.Item, 23, 1)});
		eventData[20] = new EventDef(20, 30, "EventItem_Note", true,
									 new EventContents[] {new EventContents(E.EventContents.Item, 27, 1)});
		eventData[21] = new EventDef(21, 31, "EventItem_Note", true,
									 new EventContents[] {new EventContents(E.EventContents.Item, 4, 1)});
	}
}
