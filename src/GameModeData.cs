using UnityEngine;

public class GameModeData
{
	/// <summary>
	/// Indexed by mode id (MapNodeDef.subTypeID / subTypeIDMaster, MapInfo.modeBest and
	/// modeCompleted). The daily dungeon and the arena build their own modes.
	/// </summary>
	public GameModeDef[] gameModeData = new GameModeDef[8];

	public GameModeData()
	{
		// Endless: the first pass runs levels 0 to 4, later loops 0 to 5.
		gameModeData[0] = new GameModeDef(0, E.GameModes.Endless);
		gameModeData[0].levelIds = new int[] {0, 1, 2, 3, 4, 5};
		gameModeData[0].loopAllowed = true;
		gameModeData[0].showAreaComplete = true;
		gameModeData[0].leaderboardID_IOS = "endless";
		gameModeData[0].leaderboardID_ANDROID = "endless";

		// Hero: the endless levels with stronger enemies, paying Epic Coins.
		gameModeData[1] = new GameModeDef(1, E.GameModes.Hero, 1, 1.5f);
		gameModeData[1].currency = 1;
		gameModeData[1].enemyLevelGrowth = 10;
		gameModeData[1].levelIds = new int[] {0, 1, 2, 3, 4, 5};
		gameModeData[1].loopAllowed = true;
		gameModeData[1].showAreaComplete = true;
		gameModeData[1].leaderboardID_IOS = "hero";
		gameModeData[1].leaderboardID_ANDROID = "hero";

		/// World map battles, each followed by its master mode
		gameModeData[2] = new GameModeDef(2, E.GameModes.WorldMapBattle);
		gameModeData[2].levelIds = new int[] {6};
		gameModeData[2].finishPrizeID = 0;

		// Master modes raise the node status one step per win up to 6, with enemies growing per step.
		gameModeData[3] = new GameModeDef(3, E.GameModes.WorldMapBattle, 1.5f, 1.5f);
		gameModeData[3].levelIds = new int[] {6};
		gameModeData[3].isMaster = true;
		gameModeData[3].enemyLevelGrowth = 5;
		gameModeData[3].masteredPrizeID = 2;

		gameModeData[4] = new GameModeDef(4, E.GameModes.WorldMapBattle);
		gameModeData[4].levelIds = new int[] {7};
		gameModeData[4].finishPrizeID = 1;

		gameModeData[5] = new GameModeDef(5, E.GameModes.WorldMapBattle, 1.5f, 1.5f);
		gameModeData[5].levelIds = new int[] {7};
		gameModeData[5].isMaster = true;
		gameModeData[5].enemyLevelGrowth = 5;
		gameModeData[5].masteredPrizeID = 3;

		// Challenge: play for score under the mode's rules until the hero falls.
		gameModeData[6] = new GameModeDef(6, E.GameModes.Challenge);
		gameModeData[6].levelIds = new int[] {0, 1, 2, 3, 4};
		gameModeData[6].loopAllowed = true;
		gameModeData[6].modeRules[(int)ModeRules.NoBlock] = 1;
		gameModeData[6].modeRules[(int)ModeRules.PlayerTakeDoubleDamage] = 1;
		gameModeData[6].leaderboardID_IOS = "challenge_0";
		gameModeData[6].leaderboardID_ANDROID = "challenge_0";

		// The target range minigame; Game.StartGame sets its level list.
		gameModeData[7] = new GameModeDef(7, E.GameModes.Minigame);
		gameModeData[7].minigameID = 0;
		gameModeData[7].leaderboardID_IOS = "minigame_0";
		gameModeData[7].leaderboardID_ANDROID = "minigame_0";
	}
}
