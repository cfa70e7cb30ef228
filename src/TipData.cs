/*
 * Builds the 21 tip definitions, each at the slot equal to its id, with a title, body text and
 * icon sprite name. All slots are set in the constructor, so none is null. A new tip needs the
 * array grown with it, because writing index 21 into this array throws an
 * IndexOutOfRangeException.
 */
using UnityEngine;

public class TipData
{
	/// <summary>
	/// Slot index equals the tip id, the index of tipsSeen. 0 to 2 follow the shop order of the
	/// character screen (gear, items, spells); 18 to 20 are E.Tips.
	/// </summary>
	public TipDef[] tipData = new TipDef[21];

	public TipData()
	{
		// The three shop tips share the icon_coin sprite.
		tipData[0] = new TipDef(0, "Gear Shop", "The gear shop is open! Buy better weapons, armor and accessories.", "icon_coin");
		tipData[1] = new TipDef(1, "Item Shop", "The item shop is open! Potions and scrolls can be used during a run.", "icon_coin");
		tipData[2] = new TipDef(2, "Spell Shop", "The spell shop is open! Equip spells and cast them with mana.", "icon_coin");
		tipData[3] = new TipDef(3, "Quests", "Quests are now available. Complete one to earn a reward.", "icon_quests");
		tipData[4] = new TipDef(4, "Level Up", "You leveled up! Spend your skill points on the character screen.", "icon_shield");
		// Six tips (5, 7, 10, 12 to 14) share popUp_jebTip, the sprite the map node tips also use.
		tipData[5] = new TipDef(5, "Hero Mode", "Hero mode is unlocked! Tougher runs with better rewards.", "popUp_jebTip");
		tipData[6] = new TipDef(6, "Epic Shop", "Spend epic coins here on rare gear and spells.", "icon_epicCoin");
		tipData[7] = new TipDef(7, "Pet Charms", "Charms make your pet stronger. Turn them on or off at any time.", "popUp_jebTip");
		// The keyItemIcon numbers match KeyItemData ids: 0 is the Epic Wallet, 7 the Gladiator's
		// Coin, 1 the Leash and 14 the World Map. The World Map icon serves both tips 19 and 20.
		tipData[8] = new TipDef(8, "Key Items", "Key items you find are kept here. Some can be upgraded or turned off.", "keyItemIcon_0");
		tipData[9] = new TipDef(9, "Bonuses", "Bonuses grow as you collect gear, learn spells and return each day.", "keyItemIcon_7");
		tipData[10] = new TipDef(10, "Daily Dungeon", "A new dungeon every day. Reach the end to earn legendary gear.", "popUp_jebTip");
		tipData[11] = new TipDef(11, "Challenges", "Challenges cost tickets. Beat the best score to win prizes.", "icon_challengeTickets");
		tipData[12] = new TipDef(12, "Fountain", "Toss a coin in the fountain for a chance at a reward.", "popUp_jebTip");
		tipData[13] = new TipDef(13, "Loops", "Finish an area to loop it again with stronger monsters.", "popUp_jebTip");
		tipData[14] = new TipDef(14, "Master Mode", "Each battle has a master version for the bravest.", "popUp_jebTip");
		tipData[15] = new TipDef(15, "Pet Orbs", "Pet orbs level up your pets once they have enough xp.", "icon_petorb");
		tipData[16] = new TipDef(16, "Legend", "Become a Legend to earn perk points. Perks stay with you for good.", "icon_legend");
		tipData[17] = new TipDef(17, "Legendary Gear", "Legendary gear is found in the daily dungeon and grows up to level 10.", "frame_gear_legend");
		tipData[18] = new TipDef(18, "Pets", "Equip a pet to fight by your side. Pets gain xp as you travel.", "keyItemIcon_1");
		tipData[19] = new TipDef(19, "World Map", "Pick a place on the map to start a battle, a story or a shop.", "keyItemIcon_14");
		tipData[20] = new TipDef(20, "New Areas", "You have finished the world map. New places are open!", "keyItemIcon_14");
	}
}
