using UnityEngine;

public class GameModeDef {
	
	//used for the various types of currency we use in the game (Standard, Epic Coins)
	//used to determine if number is high enough to give a larger dimonation of effigies
	public int currency;
	
	//used to determine what mode we are playing (adventure, Guild)
	public int id;
	public E.GameModes gameType;

    //Keeps track of how much gold(currency) this particular mode gives
	public float goldMultiple;
    //Keeps track of how much Xp this particular mode gives
	public float xpMultiple;

    //How much enemies gain levels in each loop
    public int enemyLevelGrowth;

	public bool showAreaComplete;
    /// <summary>
    /// gives the completed or masterd effigy
    /// </summary>
    public int finishStatus;
	public int finishPrizeID;

    //mini game to play once a level
    public int minigameID;

    /// <summary>
    /// Fixed at 14 rule slots, zero by default.
    /// </summary>
    public int[] modeRules = new int[14];
    public string leaderboardID_IOS, leaderboardID_ANDROID;

    //if this mode is a master mode
    public bool isMaster;
    //defines the prize you get when finishing this mode
    public int masteredPrizeID;


    //applies to areas AFTER the levels to make enemies stuits a little harder
    public float loopSpawnMultiplier;

    public int[] levelIds;

	//to check if this mode allows you to go to a next run
	public bool loopAllowed;
	
	public GameModeDef(int _id, E.GameModes _gameType, float _goldMultiple = 1, float _xpMultiple = 1)
	{
		id = _id;
		gameType = _gameType;
		goldMultiple = _goldMultiple;
		xpMultiple = _xpMultiple;

        currency = 0;
		showAreaComplete = false;
		// Default finish status is 1.
		finishStatus = 1;
		finishPrizeID = -1;
        masteredPrizeID = -1;
        enemyLevelGrowth = 1;

        minigameID = -1;

        isMaster = false;
        loopSpawnMultiplier = 1;
	}

    public string GetLeaderboardID()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer: return leaderboardID_IOS;
            case RuntimePlatform.Android: return leaderboardID_ANDROID;
            // Unlike achievements, non-mobile platforms fall back to the Android id here.
            default: return leaderboardID_ANDROID;
        }
    }
}
