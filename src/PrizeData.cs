using UnityEngine;

public class PrizeData
{
	/// <summary>
	/// Indexed by prize id, so data[id].id == id. Ids with no prize stay null: 0 to 15 are the
	/// map's prizes, 250 to 254 the daily login prizes, 260 to 280 the daily dungeon prizes
	/// (E.OtherPrizes) and 281 to 302 the fountain chests in their tiers.
	/// </summary>
	public PrizeDef[] data = new PrizeDef[303];

	public PrizeData()
	{
		/// Map node and game mode prizes
		// Finish and mastery prizes of the battle nodes (GameModeDef.finishPrizeID / masteredPrizeID).
		data[0] = new PrizeDef(0, PrizeTypes.Gold, 500, 1, "500 Gold", "Area Cleared!");
		data[1] = new PrizeDef(1, PrizeTypes.Item, (int)E.UseItemTypes.Elixir, 1, "Elixir", "Boss Defeated!");
		data[2] = new PrizeDef(2, PrizeTypes.EpicCoins, 10, 1, "10 Epic Coins", "Area Mastered!");
		data[3] = new PrizeDef(3, PrizeTypes.EpicCoins, 25, 1, "25 Epic Coins", "Boss Mastered!");

		// Challenge node prizes, earned in order of their required score.
		data[4] = new PrizeDef(4, PrizeTypes.Gold, 250, 1, "250 Gold", "Challenge Prize!", 500);
		data[5] = new PrizeDef(5, PrizeTypes.ChallengeTickets, 3, 1, "3 Challenge Tickets", "Challenge Prize!", 1500);
		data[6] = new PrizeDef(6, PrizeTypes.EpicCoins, 10, 1, "10 Epic Coins", "Challenge Prize!", 3000);

		// Finish prize of every daily dungeon mode (DailyDungeonDef sets finishPrizeID 7).
		data[7] = new PrizeDef(7, PrizeTypes.EpicCoins, 20, 1, "20 Epic Coins", "Dungeon Complete!");

		// Minigame node prizes.
		data[8] = new PrizeDef(8, PrizeTypes.Gold, 200, 1, "200 Gold", "Minigame Prize!", 10);
		data[9] = new PrizeDef(9, PrizeTypes.Item, (int)E.UseItemTypes.WarriorsDrink, 2, "2x Warrior's Drink", "Minigame Prize!", 25);
		data[10] = new PrizeDef(10, PrizeTypes.PetOrbs, 5, 1, "5 Pet Orbs", "Minigame Prize!", 50);

		// Consolation chests of challenge and minigame nodes, tier 0 to 4 (MapNodeDef.scoreNeeded).
		data[11] = new PrizeDef(11, PrizeTypes.Gold, 50, 1, "50 Gold", "Consolation Prize");
		data[12] = new PrizeDef(12, PrizeTypes.Gold, 100, 1, "100 Gold", "Consolation Prize");
		data[13] = new PrizeDef(13, PrizeTypes.Item, (int)E.UseItemTypes.HPPotion, 2, "2x Health Potion", "Consolation Prize");
		data[14] = new PrizeDef(14, PrizeTypes.Item, (int)E.UseItemTypes.ManaPot, 2, "2x Mana Potion", "Consolation Prize");
		data[15] = new PrizeDef(15, PrizeTypes.EpicCoins, 3, 1, "3 Epic Coins", "Consolation Prize");

		/// Daily login prizes, one per DailyLoginManager reward slot
		data[250] = new PrizeDef(250, PrizeTypes.Gold, 500, 1, "500 Gold", "Daily Prize!");
		data[251] = new PrizeDef(251, PrizeTypes.Item, (int)E.UseItemTypes.WarriorsDrink, 3, "3x Warrior's Drink", "Daily Prize!");
		data[252] = new PrizeDef(252, PrizeTypes.Item, (int)E.UseItemTypes.ThrowingAxes, 5, "5x Throwing Axes", "Daily Prize!");
		data[253] = new PrizeDef(253, PrizeTypes.Item, (int)E.UseItemTypes.Elixir, 1, "Elixir", "Daily Prize!");
		// Item 21 is the Skill Point Potion; the daily login popup shows its icon "itemIcon_21".
		data[254] = new PrizeDef(254, PrizeTypes.Item, 21, 1, "Skill Point Potion", "Daily Prize!");

		/// Daily dungeon prizes, in the order of E.OtherPrizes
		data[260] = new PrizeDef(260, PrizeTypes.Item, (int)E.UseItemTypes.WarlocksTonic, 2, "2x Warlock's Tonic", "Dungeon Prize!");
		data[261] = new PrizeDef(261, PrizeTypes.Item, (int)E.UseItemTypes.WarriorsDrink, 2, "2x Warrior's Drink", "Dungeon Prize!");
		data[262] = new PrizeDef(262, PrizeTypes.Item, (int)E.UseItemTypes.ThrowingAxes, 5, "5x Throwing Axes", "Dungeon Prize!");
		data[263] = new PrizeDef(263, PrizeTypes.Item, (int)E.UseItemTypes.Elixir, 1, "Elixir", "Dungeon Prize!");
		data[264] = new PrizeDef(264, PrizeTypes.Item, 21, 1, "Skill Point Potion", "Dungeon Prize!");
		data[265] = new PrizeDef(265, PrizeTypes.Gold, 5000, 1, "5000 Gold", "Dungeon Prize!");
		data[266] = new PrizeDef(266, PrizeTypes.Gold, 15000, 1, "15000 Gold", "Dungeon Prize!");
		data[267] = new PrizeDef(267, PrizeTypes.EpicCoins, 500, 1, "500 Epic Coins", "Dungeon Prize!");
		data[268] = new PrizeDef(268, PrizeTypes.EpicCoins, 200, 1, "200 Epic Coins", "Dungeon Prize!");
		data[269] = new PrizeDef(269, PrizeTypes.PetOrbs, 10, 1, "10 Pet Orbs", "Dungeon Prize!");
		data[270] = new PrizeDef(270, PrizeTypes.PetOrbs, 15, 1, "15 Pet Orbs", "Dungeon Prize!");
		data[271] = new PrizeDef(271, PrizeTypes.ChallengeTickets, 10, 1, "10 Challenge Tickets", "Dungeon Prize!");
		data[272] = new PrizeDef(272, PrizeTypes.ChallengeTickets, 5, 1, "5 Challenge Tickets", "Dungeon Prize!");
		data[273] = new PrizeDef(273, PrizeTypes.Item, (int)E.UseItemTypes.Megalixir, 1, "Megalixir", "Dungeon Prize!");
		data[274] = new PrizeDef(274, PrizeTypes.Item, (int)E.UseItemTypes.LightningScroll, 2, "2x Lightning Scroll", "Dungeon Prize!");
		data[275] = new PrizeDef(275, PrizeTypes.Item, (int)E.UseItemTypes.BombBrigade, 3, "3x Bomb Brigade", "Dungeon Prize!");
		// Item 24 is the Doom Skull that the "Auto Doom" attack uses.
		data[276] = new PrizeDef(276, PrizeTypes.Item, 24, 2, "2x Doom Skull", "Dungeon Prize!");
		data[277] = new PrizeDef(277, PrizeTypes.Item, (int)E.UseItemTypes.MagicalApple, 4, "4x Magical Apple", "Dungeon Prize!");
		data[278] = new PrizeDef(278, PrizeTypes.Item, (int)E.UseItemTypes.PetTreat, 5, "5x Pet Treat", "Dungeon Prize!");
		data[279] = new PrizeDef(279, PrizeTypes.Item, (int)E.UseItemTypes.KnightsSoulShard, 2, "2x Knight's Soul Shard", "Dungeon Prize!");
		// Item 29 is the Holy Bomb.
		data[280] = new PrizeDef(280, PrizeTypes.Item, 29, 5, "5x Holy Bomb", "Dungeon Prize!");

		/// Fountain chests (PopupFountain.chestPrizeIds)
		// Tier 0: 281 to 284.
		data[281] = new PrizeDef(281, PrizeTypes.Gold, 500, 1, "500 Gold", "Fountain Prize!");
		data[282] = new PrizeDef(282, PrizeTypes.Item, (int)E.UseItemTypes.HPPotion, 3, "3x Health Potion", "Fountain Prize!");
		data[283] = new PrizeDef(283, PrizeTypes.Item, (int)E.UseItemTypes.ManaPot, 3, "3x Mana Potion", "Fountain Prize!");
		data[284] = new PrizeDef(284, PrizeTypes.PetOrbs, 3, 1, "3 Pet Orbs", "Fountain Prize!");
		// Tier 1: 285 to 288.
		data[285] = new PrizeDef(285, PrizeTypes.Gold, 2000, 1, "2000 Gold", "Fountain Prize!");
		data[286] = new PrizeDef(286, PrizeTypes.EpicCoins, 20, 1, "20 Epic Coins", "Fountain Prize!");
		data[287] = new PrizeDef(287, PrizeTypes.Item, (int)E.UseItemTypes.Elixir, 2, "2x Elixir", "Fountain Prize!");
		data[288] = new PrizeDef(288, PrizeTypes.ChallengeTickets, 3, 1, "3 Challenge Tickets", "Fountain Prize!");
		// Tier 2 with a legendary: 289 to 298, one per legendary gear (E.SpecialItems).
		data[289] = new PrizeDef(289, PrizeTypes.Gear, (int)E.SpecialItems.RaptorTalon, 1, "Raptor Talon", "Legendary Prize!");
		data[290] = new PrizeDef(290, PrizeTypes.Gear, (int)E.SpecialItems.CatsEyeBand, 1, "Cat's Eye Band", "Legendary Prize!");
		data[291] = new PrizeDef(291, PrizeTypes.Gear, (int)E.SpecialItems.DragoonCasque, 1, "Dragoon Casque", "Legendary Prize!");
		data[292] = new PrizeDef(292, PrizeTypes.Gear, (int)E.SpecialItems.BlessedVestments, 1, "Blessed Vestments", "Legendary Prize!");
		data[293] = new PrizeDef(293, PrizeTypes.Gear, (int)E.SpecialItems.GhostKnightsSabre, 1, "Ghost Knight's Sabre", "Legendary Prize!");
		data[294] = new PrizeDef(294, PrizeTypes.Gear, (int)E.SpecialItems.HydrasFang, 1, "Hydra's Fang", "Legendary Prize!");
		data[295] = new PrizeDef(295, PrizeTypes.Gear, (int)E.SpecialItems.StaffOfWither, 1, "Staff of Wither", "Legendary Prize!");
		data[296] = new PrizeDef(296, PrizeTypes.Gear, (int)E.SpecialItems.BladeOfSagas, 1, "Blade of Sagas", "Legendary Prize!");
		data[297] = new PrizeDef(297, PrizeTypes.Gear, (int)E.SpecialItems.KnifeOfFates, 1, "Knife of Fates", "Legendary Prize!");
		data[298] = new PrizeDef(298, PrizeTypes.Gear, (int)E.SpecialItems.ReckoningWand, 1, "Reckoning Wand", "Legendary Prize!");
		// Tier 2 without a legendary: 299 to 302.
		data[299] = new PrizeDef(299, PrizeTypes.EpicCoins, 100, 1, "100 Epic Coins", "Fountain Prize!");
		data[300] = new PrizeDef(300, PrizeTypes.Gold, 10000, 1, "10000 Gold", "Fountain Prize!");
		data[301] = new PrizeDef(301, PrizeTypes.PetOrbs, 20, 1, "20 Pet Orbs", "Fountain Prize!");
		data[302] = new PrizeDef(302, PrizeTypes.Item, (int)E.UseItemTypes.Megalixir, 1, "Megalixir", "Fountain Prize!");
	}
}
