/*
 * Defines three player bonuses, each with five rising thresholds, two attributes and a table of
 * per-tier values. Each 2x5 value table has one row per attribute, so row i goes with attribs[i],
 * and one column per threshold. The requireKeyItem values 7, 8 and 9 are the key item ids that
 * EventData grants in its slots 11, 12 and 14.
 */
using UnityEngine;

public class BonusData
{
	public BonusDef[] bonusData = new BonusDef[3];
	
	public BonusData()
	{
		bonusData[0] = new BonusDef(E.PlayerBonuses.Gear, "Gladiator's Gift", "You have increased fighting power due to gear acquired!", new int[] {0, 5, 20, 35, 78});
		bonusData[0].attribs = new E.Attribs[] {E.Attribs.Defense, E.Attribs.Damage};
		// Each row starts at 0, matching the 0 that opens every threshold array.
		bonusData[0].attribValues = new float[,] { {0, .01f, .02f, .03f, .04f}, {0, 3, 6, 9, 12} };
		bonusData[0].requireKeyItem = 7;
		
		bonusData[1] = new BonusDef(E.PlayerBonuses.Spells, "Sorcerer's Surplus", "Your spell knowledge has increased your magic power!", new int[] {0, 2, 4, 6, 14});
		bonusData[1].attribs = new E.Attribs[] {E.Attribs.Int, E.Attribs.MaxMana};
		bonusData[1].attribValues = new float[,] { {0, 4, 8, 12, 16}, {0, 7, 14, 21, 28} };
		bonusData[1].requireKeyItem = 8;
		
		bonusData[2] = new BonusDef (E.PlayerBonuses.Logins, "Stamina Bonus", "Your frequent journeys have boosted your health!", new int[] {0, 1, 2, 3, 4});
		bonusData[2].attribs = new E.Attribs[] {E.Attribs.MaxHP, E.Attribs.None};
		// The None attribute still needs a full row of zeros to keep the table at 2x5 like the
		// others.
		bonusData[2].attribValues = new float[,] { {0, 10, 20, 30, 40}, {0, 0, 0, 0, 0} };
		bonusData[2].requireKeyItem = 9;
	}
}
